/*
 * SimplePay transaction states 1 to 12, from registration through live update callbacks, token
 * answers, IPN and IDN messages, and PelraNex-side timeouts.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public enum SimplePayTransactionState
  {
    RegisteredInPelraNex = 1,
    LiveUpdateCallBackSuccessfulTransaction = 2,
    LiveUpdateCallBackFailedTransaction = 3,
    LiveUpdateCallBackTimeOutReceived = 4,
    PelraNexTimeoutOccured = 5,
    TokenAnswerTimeout = 6,
    TokenAnswerSuccess = 7,
    TokenAnswerFailure = 8,
    IPNPaymentAuthorized = 9,
    IDNConfirmed = 10,
    IDNFailed = 11,
    IPNSucessTransactionReceived = 12
  }
}
