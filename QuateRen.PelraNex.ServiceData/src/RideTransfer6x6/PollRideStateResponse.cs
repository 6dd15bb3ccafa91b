/*
 * Data contract returning a polled ride's state along with a success flag, the ride's creation
 * date and its from and to addresses.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class PollRideStateResponse
    {
        [DataMember]
        public bool IsSuccessful { get; set; }

        [DataMember]
        public RideStateDTO RideState { get; set; }

        [DataMember]
        public DateTime CreatedDate { get; set; }

        [DataMember]
        public Address AddressFrom { get; set; }

        [DataMember]
        public Address AddressTo { get; set; }
    }
}
