/*
 * Two client apps, OrderApp 1 and DriverApp 2.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Common
{
  public enum ClientApplicationType
  {
    OrderApp = 1,
    DriverApp = 2
  }
}
