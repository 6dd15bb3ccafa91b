/*
 * Request with nullable latitude and longitude, an address string and a WithoutPOICheck flag that
 * defaults to false.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations
{
    public class AddressGeocodingWithServiceAreaRequest : RequestBase
    {
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public string Address { get; set; }
        public bool WithoutPOICheck { get; set; }
    }
}
