/*
 * Chat message sender: Driver, Administrator or ChatBot, numbered 1 to 3.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.TechnicalChat
{
  public enum MessageSenderType
  {
    Driver = 1,
    Administrator = 2,
    ChatBot = 3
  }
}
