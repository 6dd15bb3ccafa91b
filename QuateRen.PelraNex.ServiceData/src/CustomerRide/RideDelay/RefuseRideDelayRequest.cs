/*
 * Request identifying a ride by number, shaped like AcceptRideDelayRequest.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.RideDelay
{
    public class RefuseRideDelayRequest : RequestBase
    {
        public long RideId { get; set; }
    }
}
