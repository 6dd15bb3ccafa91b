/*
 * Returns the same RideInfo type as GetRideDetailsResponse, under the same property name.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class GetOptimizedRideDetailsResponse : ResponseBase
    {
        public RideInfo RideDetails { get; set; }
    }
}
