/*
 * Taxipay operation, Delete 1 or Add 2, and asset type, customer code or card number.
 */
using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
  public enum TaxipayOperation
  {
    Delete = 1,
    Add = 2
  }
  [GenerateCaption]
  public enum TaxipayAssetType
  {
    CustomerCode = 1,
    CardNumber = 2
  }
}
