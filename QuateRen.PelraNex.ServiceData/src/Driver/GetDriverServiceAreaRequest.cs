/*
 * Sends a driver id with the current GPS latitude and longitude, so a service area can be looked
 * up by position.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class GetDriverServiceAreaRequest : RequestBase
    {
        public double ActualGPSLatitude { get; set; }
        public double ActualGPSLongitude { get; set; }
        public long DriverId { get; set; }
    }
}
