/*
 * Card 1 and CustomerCode 2, matching PaymentAssetType name for name.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
  public enum CustomerAssetType
  {
    Card = 1,
    CustomerCode = 2
  }
}
