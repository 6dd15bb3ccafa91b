/*
 * Report scope, Master 0 or Company 1; Master is the default.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public enum ReportType
  {
    Master = 0,
    Company = 1
  }
}
