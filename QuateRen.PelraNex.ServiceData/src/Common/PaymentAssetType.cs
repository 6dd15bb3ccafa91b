/*
 * Card 1 and CustomerCode 2, the same pair as CustomerAssetType.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Common
{
  public enum PaymentAssetType
  {
    Card = 1,
    CustomerCode = 2,
  }
}
