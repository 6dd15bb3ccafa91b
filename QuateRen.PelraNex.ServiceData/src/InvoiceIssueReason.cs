/*
 * Numbered 1 to 11. Three of these names also appear in ReceiptIssueReason with other numbers
 * (CustomerPayForRide is 4 here and 1 there), so numeric casts between the two enums mismatch.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
	/// <summary>
	/// A számla készítésének oka (miért szükséges elkészíteni)
	/// </summary>
  public enum InvoiceIssueReason
  {
    EhitcalMatrixItemViolation = 1,
    AdminCustomInvoiceCreation = 2,
    AccountingCommission = 3,
    CustomerPayForRide = 4,
    CustomerComplaintDriverAccept = 5,
    CustomerComplaintAdminAccept = 6,
    DriverComplaintCustomerAccept = 7,
    DriverComplaintAdminAccept = 8,
    CustomerInvoiceDataModification = 9,
    OfflineRidePaymentCorrigation = 10,
    CustomerGotPenalty = 11
  }
}
