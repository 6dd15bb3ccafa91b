/*
 * Target methods for asynchronous calls, each with a fixed number, covering SimplePay transaction
 * steps, invoice, receipt and report work, 6x6 exchanges, synchronisation and penalties.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
  public enum AsyncCallTargetMethod
  {
    SetTimeoutReceivedOnSimplePayTransaction = 1,
    SetLiveUpdateCallbackReceivedOnSimplePayTransaction = 2,
    SetIPNCallbackReceivedOnSimplePayTransaction = 3,
    StartSimplePayRefundOnSimplePayTransaction = 4,
    StartSimplePayIDNOnSimplePayTransaction = 5,
    CallTaxiDriverForDride = 6,
    SendEmail = 7,
    /// <summary>
    /// Values are written out, so inserting a member between others never shifts existing numbers;
    /// a new member needs its own unused number.
    /// </summary>
    GenerateInvoice = 9,
    GroupAndZipInvoices = 10,
    DeleteInvoiceZip = 11,
    EthicalMatrixRatingPenalty = 12,
    UniqueRateSet = 13,
    SendInvoiceToNav = 14,
    SynchronizeMasterData = 15,
    GenerateProforma = 16,
    RideSynchronization = 17,
    SendInvoiceTo6x6 = 18,
    ProcessCommissionFor6x6 = 19,
    SendCommissionTo6x6 = 20,
    InsertInvoiceToDatabase = 21,
    UpdatePeriodBalances = 22,
    InsertReceiptToDatabase = 23,
    GenerateReceipt = 24,
    RidePaymentHistoryTo6x6 = 25,
    SAPSynchronization = 26,
    ProcessSosSignal = 27,
    GenerateMasterInvoiceReport = 28,
    GenerateCompanyInvoiceReport = 29,
    PaidDriverInoicesTo6x6 = 30,
    InvoiceReceiptSenderTo6x6 = 31,
    PrepareAccounting = 32,
    Call6x6 = 33,
    DriverBlockTo6x6 = 34,
    HandleIVRRideSynchronization = 35,
    ReviewPenalty = 36,
    CreateInvoice = 37,
    /// <summary>
    /// Test sits at 999, apart from the 1 to 37 range the other members use.
    /// </summary>
    Test = 999
  }
}
