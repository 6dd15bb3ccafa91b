namespace QuateRen.PelraNex.ServiceData.DTOs
{
  /// <summary>
  /// Driver's State Report sent by MDT
  /// </summary>
  public enum DriverStateReportValue
  {
    Free = 1,
    ArrivingToPickup = 2,
    InRide = 3,
    Break = 4,
    PrivateRide = 5,
    /// <summary>
    /// LoggedOut is 88, not 6, so code must not assume the values are contiguous.
    /// </summary>
    LoggedOut = 88,
  }
}
