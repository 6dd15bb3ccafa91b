using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.Common
{
	/// <summary>
	/// Fuvar fizetési módja (nem a DB szintjén egyezik meg).
	/// </summary>
  [Caption("PaymentType_Caption")]
  [GenerateCaption]
  [EnumJavaScriptSource(true)]
  public enum PaymentType
  {
    /// <summary>
    /// The summary notes these values do not match the database values one to one, so map them when
    /// persisting.
    /// </summary>
    Cash = 1,
    BankCard = 2,
    B2BPayment = 3,
    DigiVoucher
  }
}
