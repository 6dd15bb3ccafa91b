using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide
{
  /// <summary>
  /// Fuvarmódosítási igények állapotait leíró enumeráció
  /// </summary>
  public enum AwaitedFareModificationState
  {
    /// <summary>
    /// State of a requested fare modification.
    /// </summary>
    Awaiting = 1,
    Accepted = 2,
    Refused = 3
  }

  /// <summary>
  /// Azon fuvarosok reakcióját tartalmazza akik get3 esetén kaptak ajánlatot és a rendszer az ajánlatot magában foglaló fuvar priority jelölőjét változtatta.
  /// </summary>
  public enum RideShareReaction
  {
    /// <summary>
    /// Reaction of drivers who were offered a ride whose priority flag the system changed; Pending
    /// means no answer yet.
    /// </summary>
    Accepted = 1,
    Refused = 2,
    Pending = 3
  }
}
