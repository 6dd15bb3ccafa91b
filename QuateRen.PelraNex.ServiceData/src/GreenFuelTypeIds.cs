/*
 * Negative ids, -1 to -4, for electric and hybrid fuel kinds.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public static class GreenFuelTypeIds
  {
    public const int Electric = -1;
    public const int Hybrid = -2;
    public const int HybridPerBenzine = -3;
    public const int HybridPerDiesel = -4;
  }
}
