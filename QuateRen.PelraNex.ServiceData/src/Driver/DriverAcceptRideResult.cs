namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
  public enum DriverAcceptRideResult
  {
    /// <summary>
    /// Sikeres fu, vállalással
    /// </summary>
    Ok = 0,
    /*Sikertelen*/

    //Edge esetekrol
    WrongState = 1,

    /// <summary>
    /// TooManyRides and DriverNotFound are failure results like WrongState; only Ok means
    /// acceptance.
    /// </summary>
    TooManyRides = 2,

    DriverNotFound = 3
  }
}
