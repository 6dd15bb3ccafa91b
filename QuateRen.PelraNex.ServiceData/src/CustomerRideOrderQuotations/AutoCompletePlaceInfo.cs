/*
 * One autocomplete suggestion with main and secondary text, a PlaceID string and an
 * AddressServiceArea address.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations
{
    public class AutoCompletePlaceInfo
    {
        public string MainText { get; set; }
        public string SecondaryText { get; set; }
        public string PlaceID { get; set; }
        public AddressServiceArea Address { get; set; }
    }
}
