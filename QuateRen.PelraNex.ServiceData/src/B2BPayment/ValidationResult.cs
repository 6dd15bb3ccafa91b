/*
 * Payment validation outcomes numbered 1 to 16: Ok is 1, and the rest are failures for PIN, quota,
 * partner, asset, card, cost center, traveller code and passenger checks.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
  public enum ValidationResult
  {
    Ok = 1,
    PinCodeInvalid = 2,
    QuotaCardError = 3,
    QuotaDivisionError = 4,
    QuotaCostCenterError = 5,
    PartnerMismatchError = 6,
    PartnerInactiveError = 7,
    AssetIDNotExists = 8,
    CardInactive = 9,
    CostCenterInactive = 10,
    NoCostcenter = 11,
    TravellerCodeInactive = 12,
    PassengerCardNotConnected = 13,
    PartnerNotExists = 14,
    PassengerNotExists = 15,
    PassengerTravellerCodeNotConnected = 16
  }
}
