/*
 * Requests the stop list of the ride identified by RideId.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder.GetRideStopList
{
    public class GetRideStopListRequest : RequestBase
    {
        public long RideId { get; set; }
    }
}
