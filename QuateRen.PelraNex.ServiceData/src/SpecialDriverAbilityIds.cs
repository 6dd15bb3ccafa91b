/*
 * A single negative id, -2, for the GreenCar ability.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public static class SpecialDriverAbilityIds
  {
    public const int GreenCar = -2;
  }
}
