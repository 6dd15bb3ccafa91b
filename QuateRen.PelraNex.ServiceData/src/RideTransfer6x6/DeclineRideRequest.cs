/*
 * Data contract declining a ride by id, with the decline time in UTC.
 */
using System;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class DeclineRideRequest
    {
        [DataMember]
        public long RideId { get; set; }
        [DataMember]
        public DateTime DeclineTimeUtc { get; set; }
    }
}
