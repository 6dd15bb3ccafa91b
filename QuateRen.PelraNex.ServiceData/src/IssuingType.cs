/*
 * Invoice 0 or Receipt 1; the zero default is Invoice.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public enum IssuingType
  {
    Invoice = 0,
    Receipt = 1
  }
}
