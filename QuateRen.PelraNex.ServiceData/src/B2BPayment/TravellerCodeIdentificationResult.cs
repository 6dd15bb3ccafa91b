/*
 * Traveller code lookup outcomes; here Valid is the last value, 5, not the first.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
  public enum TravellerCodeIdentificationResult
  {
    NotExists = 1,
    Inactive = 2,
    CardInactive = 3,
    CostCenterInactive = 4,
    Valid = 5
  }
}
