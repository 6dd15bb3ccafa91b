using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
  /// <summary>
  /// Eltárolt draft adatok lehetséges állapotai.
  /// </summary>
  public enum DriverDraftDataState
  {
    /// <summary>
    /// State of stored draft registration data.
    /// </summary>
    Draft = 1,
    Accepted = 2,
    Refused = 3
  }
}
