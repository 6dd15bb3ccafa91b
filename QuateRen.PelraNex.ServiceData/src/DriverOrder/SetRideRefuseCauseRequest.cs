/*
 * Attaches a free-text refusal cause to the ride with RideId.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class SetRideRefuseCauseRequest : RequestBase
    {
        public long RideId { get; set; }
        public string RefuseCause { get; set; }
    }
}
