/*
 * Same shape as GetRideDetailsRequest: just the RideId of the ride wanted.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class GetOptimizedRideDetailsRequest : RequestBase
    {
        public long RideId { get; set; }
    }
}
