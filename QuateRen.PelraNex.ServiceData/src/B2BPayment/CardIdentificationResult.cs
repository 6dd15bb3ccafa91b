/*
 * Card lookup outcomes: missing, inactive, or active with or without a PIN.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
  public enum CardIdentificationResult
  {
    NotExists = 1,
    Inactive = 2,
    ActiveAndPINRequired = 3,
    ActiveAndPINNotRequired = 4
  }
}
