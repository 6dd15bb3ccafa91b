namespace QuateRen.PelraNex.ServiceData.DTOs
{
  /// <summary>
  /// A nyugta kiállításának oka.
  /// </summary>
  public enum ReceiptIssueReason
  {
    /// <summary>
    /// Numbering differs from InvoiceIssueReason, so the two reasons must not be cast into each
    /// other.
    /// </summary>
    CustomerPayForRide = 1,
    OfflineRidePaymentCorrigation = 2,
    EhitcalMatrixItemViolation = 3
  }
}
