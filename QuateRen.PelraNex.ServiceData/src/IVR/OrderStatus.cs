/*
 * Order statuses from -1 to 100 with per-value caption keys. NoRide is -1, so the zero default is
 * InitialRide, and most captions differ from their member names; for example, Refused shows
 * IVRDriverFoundCustomerDidntWait.
 */
using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.IVR
{
  [Caption("IVROrderStatus_Caption")]
  [GenerateCaption(CaptionPerEnumValue = true)]
  public enum OrderStatus
  {
    [Caption("IVRCanceled")]
    NoRide = -1,
    [Caption("IVRRideCreated")]
    InitialRide = 0,
    [Caption("IVRDriverFound")]
    DutyInProgress = 1,
    [Caption("IVRDriverFoundCustomerDidntWait")]
    Refused = 2,
    [Caption("IVRDeclined")]
    Declined = 3,
    [Caption("IVRNeedOperator")]
    NeedOperator = 99,
    [Caption("IVRAnyGeneralIssue")]
    GeneralIssue = 100,
  }
}
