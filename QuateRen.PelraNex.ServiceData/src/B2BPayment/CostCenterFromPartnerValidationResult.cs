/*
 * Cost center validation outcomes: valid, too long, invalid date, or null.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
  public enum CostCenterFromPartnerValidationResult
  {
    Valid = 1,
    TooLongString = 2,
    InvalidDate = 3,
    Null = 4
  }
}
