/*
 * Three language assignment type strings, one native and two foreign; each value equals its
 * constant name.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public static class DriverAbilityAssignmentTypes
  {
    public const string NativeLanguage = "NativeLanguage";
    public const string ForeignLanguageFirst = "ForeignLanguageFirst";
    public const string ForeignLanguageSecond = "ForeignLanguageSecond";
  }
}
