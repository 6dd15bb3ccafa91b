/*
 * Data contract asking for one offer between two addresses, with a driver ability string, the
 * route as a list of step coordinates, and a driver Urh.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class GetSingleOfferRequest
    {
        [DataMember]
        public Address AddressFrom { get; set; }

        [DataMember]
        public Address AddressTo { get; set; }

        [DataMember]
        public string DriverAbilityString { get; set; }

        [DataMember]
        public List<DirectionStepCoordinates> GpsCoords { get; set; }

        [DataMember]
        public string Urh { get; set; }
    }
}
