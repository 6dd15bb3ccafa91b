/*
 * Data contract asking for an offer from a pickup address, with a driver ability string and an
 * array of driver ids to exclude.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class CreateOfferRequest
    {
        [DataMember]
        public Address AddressFrom { get; set; }

        [DataMember]
        public string DriverAbilityString { get; set; }

        [DataMember]
        public long[] ExcludedDriverIds { get; set; }
    }
}
