/*
 * Label id strings for driver abilities: three spoken languages and three car kinds. Each value is
 * the constant name prefixed with DriverAbilityLabelId; for example, GreenCar is
 * DriverAbilityLabelIdGreenCar.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public static class DriverAbilityLabelIds
  {
    public const string SpokenLanguageEnglish = "DriverAbilityLabelIdSpokenLanguageEnglish";
    public const string SpokenLanguageGerman = "DriverAbilityLabelIdSpokenLanguageGerman";
    public const string SpokenLanguageHungarian = "DriverAbilityLabelIdSpokenLanguageHungarian";
    public const string GreenCar = "DriverAbilityLabelIdGreenCar";
    public const string StationWagon = "DriverAbilityLabelIdStationWagon";
    public const string XlCar = "DriverAbilityLabelIdXlCar";
  }
}
