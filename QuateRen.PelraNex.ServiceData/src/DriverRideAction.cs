namespace QuateRen.PelraNex.ServiceData.DTOs
{
  #region DriverRideAction

  /// <summary>
  /// Defines values that can be added to a DriverRide defining its actual status
  /// </summary>
  public enum DriverRideAction
  {
    DriverCalled = 1,
    RideRefused = 2,
    RideNoAnswer = 3,
    RideAccepted = 4,
    RideInterrupted = 5,
    RideCompleted = 6,
    DriverDisappeared = 7
  }

  #endregion DriverRideAction
}
