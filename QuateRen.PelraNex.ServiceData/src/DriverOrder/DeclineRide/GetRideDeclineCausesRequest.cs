/*
 * Requests the decline causes for the ride with the given RideId.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder.DeclineRide
{
    public class GetRideDeclineCausesRequest : RequestBase
    {
        public long RideId { get; set; }
    }
}
