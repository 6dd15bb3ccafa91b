/*
 * Empty response type adding nothing to ResponseBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.RideDelay
{
    public class AcceptRideDelayResponse : ResponseBase
    {
    }
}
