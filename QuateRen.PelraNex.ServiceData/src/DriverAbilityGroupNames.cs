/*
 * A single group name constant, for spoken language abilities.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public static class DriverAbilityGroupNames
  {
    public const string SpokenLanguage = "DriverAbilityGroupSpokenLanguage";
  }
}
