using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs
{
	/// <summary>
	/// A fuvar fizetési módja
	/// </summary>
  [Caption("PaymentMethod_Caption")]
  [GenerateCaption]
  [EnumJavaScriptSource(true)]
  public enum InvoicePaymentMethod
  {
    /// <summary>
    /// Exposed to JavaScript and captions; numbering matches ReceiptPaymentMethod.
    /// </summary>
    Cash = 1,
    BankCard = 2,
    BankTransfer = 3
  }
}
