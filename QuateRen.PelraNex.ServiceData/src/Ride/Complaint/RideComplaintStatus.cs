using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride.Complaint
{
  /// <summary>
  /// Fuvarra bejött kérelemmel kapcsolatos státuszok felsorolása.
  /// </summary>
  [Caption("RideComplaintStatus_Caption")]
  [GenerateCaption(CaptionPerEnumValue = true)]
  [EnumJavaScriptSource(true)]
  public enum RideComplaintStatus
  {
    /// <summary>
    /// State of a request raised on a ride; WaitingForAdmin was appended as 4.
    /// </summary>
    Initial = 1,
    Refused = 2,
    Accepted = 3,
    WaitingForAdmin = 4
  }
}
