/*
 * Request naming a place by PlaceID string together with a session token string.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations
{
    public class GetPlaceDetailsRequest : RequestBase
    {
        public string PlaceID { get; set; }
        public string SessionToken { get; set; }
    }
}
