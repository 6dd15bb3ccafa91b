/*
 * Requests the full RideInfo for the ride with this id.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class GetRideDetailsRequest : RequestBase
    {
        public long RideId { get; set; }
    }
}
