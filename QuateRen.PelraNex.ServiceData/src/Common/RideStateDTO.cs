/*
 * Ride states, with explicit numbers 1 to 8 and 99, followed by a run of implicitly numbered
 * states.
 */
using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.Common
{
	/// <summary>
	/// Fuvar állapota
	/// </summary>
  [Caption("RideState_Caption")]
  [GenerateCaption]
  [EnumJavaScriptSource(true)]
  public enum RideStateDTO
  {
    Unaccounted = 1,
    Refused = 2,
    Declined = 3,
    DutyInProgress = 4,
    InDuty = 5,
    InPayment = 6,
    Completed = 7,
    Accounted = 8,
    DeletedByAdmin = 99,
    /// <summary>
    /// Without explicit values these continue from 99: Ordering is 100, OnWay 101, and so on up to
    /// DeclinedByCustomer at 115.
    /// </summary>
    Ordering,
    OnWay,
    OnSpot,
    Ordered,
    Accepted,
    Unallocated,
    PassengerOnBoard,
    WaitingForDriver,
    WaitingForCustomer,
    Rejected,
    ServerCancelled,
    Aborted,
    Finished,
    FinishedByDriver,
    FinishedByCustomer,
    DeclinedByCustomer
  }
}
