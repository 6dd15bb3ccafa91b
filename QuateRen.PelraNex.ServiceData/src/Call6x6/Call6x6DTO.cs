/*
 * Call state and decline side enums; zero, the default, is InCall and Customer.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Call6x6
{
  public enum VoipCallState
  {
    InCall = 0,
    Initiated = 1,
  }

  public enum DeclineType
  {
    Customer = 0,
    Driver = 1,
  }
}
