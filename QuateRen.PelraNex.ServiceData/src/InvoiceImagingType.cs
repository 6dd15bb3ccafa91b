/*
 * Six invoice kinds, numbered 1 to 6, covering ride, commission, penalty and general invoices.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
  #region InvoiceImagingType

  public enum InvoiceImagingType
  {
    CustomerRideInvoice = 1,
    TaxiDriverRideInvoice = 2,
    CommissionInvoice = 3,
    PenaltyInvoice = 4,
    GeneralInvoice = 5,
    CustomerPenaltyInvoice = 6
  }

  #endregion InvoiceImagingType
}
