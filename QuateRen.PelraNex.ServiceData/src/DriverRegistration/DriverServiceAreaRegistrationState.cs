using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
  /// <summary>
  /// Vezető szolgálati terület regisztrációjának lehetséges állapota.
  /// </summary>
  public enum DriverServiceAreaRegistrationState
  {
    /// <summary>
    /// State of a driver's registration for one service area.
    /// </summary>
    Initial = 1,
    Accepted = 2,
    Refused = 3
  }
}
