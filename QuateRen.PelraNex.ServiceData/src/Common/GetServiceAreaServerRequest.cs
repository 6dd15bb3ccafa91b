/*
 * Request for the service area server at a position; both coordinates are nullable.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Common
{
    public class GetServiceAreaServerRequest : RequestBase
    {
        public double? Latitude { get; set; }

        public double? Longitude { get; set; }
    }
}
