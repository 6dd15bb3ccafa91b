/*
 * Quota check outcomes, with Ok as 1 and three distinct failure cases.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
  public enum CostCenterQuotaValidateResult
  {
    Ok = 1,
    NoPartnerOnTransaction = 2,
    QuotaError = 3,
    NoCostcenter = 4
  }
}
