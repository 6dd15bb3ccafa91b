/*
 * Data contract reporting that the customer boarded a ride, with optional GPS coordinates and the
 * boarding time in UTC.
 */
using System;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class BoardCustomerRequest
    {
        [DataMember]
        public long RideId { get; set; }

        [DataMember]
        public double? GpsLatitude { get; set; }

        [DataMember]
        public double? GpsLongitude { get; set; }

        [DataMember]
        public DateTime BoardTimeUtc { get; set; }
    }
}
