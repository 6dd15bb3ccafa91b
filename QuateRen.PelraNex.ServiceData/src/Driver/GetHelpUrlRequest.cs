/*
 * Sends a position, as latitude and longitude, with the request for a help URL.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class GetHelpUrlRequest: RequestBase
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
