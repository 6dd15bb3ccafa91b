/*
 * Four link kinds: GTC and privacy, each for drivers and for passengers.
 */
using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.Common
{
  [EnumJavaScriptSource(true)]
  public enum TinyUrlType
  {
    DriverGTC = 1,
    PassengerGTC = 2,
    DriverPrivacy = 3,
    PassengerPrivacy = 4
  }
}
