/*
 * Date grouping for saved invoice files; Day is 0 and None is 3.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public enum InvoiceFileSavingByDateType
  {
    Day = 0,
    Month = 1,
    Year = 2,
    None = 3
  }
}
