namespace QuateRen.PelraNex.ServiceData.DTOs
{
  /// <summary>
  /// A fuvar fizetési módja a Nyugtán.
  /// </summary>
  public enum ReceiptPaymentMethod
  {
    /// <summary>
    /// Készpénzzel fizetett.
    /// </summary>
    Cash = 1,

    /// <summary>
    /// Bankkártyával fizetett.
    /// </summary>
    BankCard = 2,

    /// <summary>
    /// Átutalással fizetett.
    /// </summary>
    BankTransfer = 3
  }
}
