using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder.RecentRide
{
  /// <summary>
  /// Fuvar állapotának kiértékelésére szolgáló enumerációs elemek.
  /// </summary>
  [Caption("RecentRideStateDTO_Caption")]
  [GenerateCaption]
  [EnumJavaScriptSource(true)]
  public enum RecentRideState
  {
    /// <summary>
    /// How a recent ride is evaluated for the driver, mainly by payment status.
    /// </summary>
    PassengerPaid = 1,
    PassengerNotPaid = 2,
    Deleted = 3,
    InPayment = 4
  }
}
