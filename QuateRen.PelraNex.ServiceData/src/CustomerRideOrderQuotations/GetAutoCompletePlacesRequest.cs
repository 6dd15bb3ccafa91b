/*
 * Request with search text, an optional latitude and longitude pair and a session token string,
 * the same token field GetPlaceDetailsRequest carries.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations
{
    public class GetAutoCompletePlacesRequest : RequestBase
    {
        public string Text { get; set; }
        public double? LocationLat { get; set; }
        public double? LocationLng { get; set; }
        public string SessionToken { get; set; }
    }
}
