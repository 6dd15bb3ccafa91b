/*
 * Fuel type label strings, each equal to its constant name. Several names differ from the FuelType
 * members, Benzine and BenzinePerGas for instance, so converting between the two by name fails for
 * those.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public static class FuelTypeLabelIds
  {
    public const string Benzine = "Benzine";
    public const string Diesel = "Diesel";
    public const string BenzinePerGas = "BenzinePerGas";
    public const string BioDiesel = "BioDiesel";
    public const string Gas = "Gas";
    public const string Electric = "Electric";
    public const string Etanol = "Etanol";
    public const string Hybrid = "Hybrid";
    public const string HybridPerBenzine = "HybridPerBenzine";
    public const string HybridPerDiesel = "HybridPerDiesel";
  }
}
