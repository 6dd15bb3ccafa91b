/*
 * Four passenger list filters numbered from 0, so HadARideWithinXDays is the default. Each caption
 * key equals its member name, and the other three filters add a ride count or amount condition.
 */
using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.Passengers
{
  [Caption("PassengerListFilterType_Caption")]
  [GenerateCaption(CaptionPerEnumValue = true)]
  public enum PassengerListFilterType
  {
    [Caption("HadARideWithinXDays")]
    HadARideWithinXDays = 0,
    [Caption("HadARideWithinXDaysLessThanYRides")]
    HadARideWithinXDaysLessThanYRides = 1,
    [Caption("HadARideWithinXDaysMoreThanYRides")]
    HadARideWithinXDaysMoreThanYRides = 2,
    [Caption("HadARideWithinXDaysSpentMoreThanYAmount")]
    HadARideWithinXDaysSpentMoreThanYAmount = 3
  }
}
