/*
 * Receipt kinds for imaging: ride receipt 1 or penalty receipt 2.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public enum ReceiptImagingType
  {
    RideReceipt = 1,
    PenaltyReceipt = 2
  }
}
