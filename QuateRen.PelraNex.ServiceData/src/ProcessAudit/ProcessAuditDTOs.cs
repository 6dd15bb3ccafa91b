/*
 * Enums for process audit entries: automatic delete kinds, the ride decline side, audited actions,
 * and the reasons a ride refusal carried no penalty. ProcessAuditActionEnum groups call, VoIP,
 * ride and network events.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.ProcessAudit
{
  public enum AutomaticDeleteEnum
  {
    Unaccounted = 1,
    InDuty = 2,
    DutyInProgress = 3
  }
  public enum RideDeclineEnum
  {
    CustomerDecline = 1,
    DriverDecline = 2
  }
  public enum ProcessAuditActionEnum
  {
    //VoIP státuszai
    //Kezdemeenyzo, tárcsázó user esetén
    CallMaking = 1,
    CallReject = 2,
    CallHangUp = 3,
    /// <summary>
    /// Nap kitűzőnél
    /// </summary>
    CallPickUp = 4,
    //Ebédszünet esetén
    CallBreak = 5,

    Exception = 6,

    RideStaChange = 7,

    VoipReservingFirewallIp = 8,
    VoipReleasingFirewallIp = 9,
    VoipInternetConnectionTypeChanged = 10,
    VoipConnectedToServer = 11,
    VoipDisconnectedFromServer = 12,
    VoipConnectingToServerFailed = 13,
    CallIncoming = 14,
    CallOutgoingRinging = 15,
    CallOutgoingAccepted = 16,
    CallOutgoingRejected = 17,
    CallOutgoingFailed = 18,
    CallConnected = 19,
    CallClosedByRecipient = 20,

    CarOrderedByPassengerApp = 21,
    RideAcceptanceFailure = 22,

    NoPenaltyForRideRefusal = 23,
    SMSSent = 24,
    RideOfferRequested = 25,
    RidePaymentRequested = 26,    
    InternetConnectionTest = 27,
    /// <summary>
    /// GetOffer and RequestRide have no explicit value, so they follow 27 as 28 and 29.
    /// </summary>
    GetOffer,
    RequestRide
  }
  public enum NoPenaltyForRideRefusalType
  {
    /// <summary>
    /// No member is numbered, so the values run 0 to 5 in declaration order, and reordering the
    /// members changes them.
    /// </summary>
    WasFurhterThanRadiusAboveWithoutPenalty,
    NotKnownEstimatedDuration,
    DriverNotFoundOrNotInvalidLiveState,
    GotRideFurtherFromRideAcceptRadius,
    ErrorOccurred,
    CalculatedDistanceDivergenceFromAirWasToBig
  }
}
