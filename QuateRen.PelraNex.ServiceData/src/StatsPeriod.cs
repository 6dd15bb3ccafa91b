/*
 * Statistics period: previous, current, or today, numbered 1 to 3.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public enum StatsPeriod
  {
    PreviousPeriod = 1, 
    CurrentPeriod = 2,
    Today = 3
  }
}
