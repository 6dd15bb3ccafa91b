/*
 * Declares no members, so its instances carry no data.
 */
namespace QuateRen.PelraNex.Mobile.Common.Entities
{
  public class RegistrationData
  {
  }
}
