/*
 * How a driver pays for system usage: by subscription or by commission.
 */
using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public enum DriverPaymentForSystemUsageType
  {
    Subscription = 1,
    Comission = 2
  }
}
