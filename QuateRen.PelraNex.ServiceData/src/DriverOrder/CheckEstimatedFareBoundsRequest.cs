/*
 * Sends a fare for a ride to be compared against its estimate; the position is optional, as
 * nullable latitude and longitude.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class CheckEstimatedFareBoundsRequest : RequestBase
    {
        public long RideId { get; set; }
        public double Fare { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
    }
}
