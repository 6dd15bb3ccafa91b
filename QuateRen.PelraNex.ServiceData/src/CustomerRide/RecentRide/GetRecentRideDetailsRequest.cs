/*
 * Request selecting one past ride by its serial number, not its numeric identifier.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.RecentRide
{
    public class GetRecentRideDetailsRequest : RequestBase
    {
        public string RideSerialNumber { get; set; }
    }
}
