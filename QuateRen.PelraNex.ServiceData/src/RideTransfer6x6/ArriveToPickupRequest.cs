/*
 * Data contract reporting arrival at pickup for a ride, with optional GPS coordinates and a UTC
 * timestamp field named BoardTimeUtc.
 */
using System;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class ArriveToPickupRequest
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
