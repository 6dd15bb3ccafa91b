/*
 * Data contract describing one driver's current state: Urh, integer state code, optional GPS
 * position, ability string, name, bearing and a validity timestamp for the data.
 */
using System;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class Driver6x6Info
    {
        [DataMember]
        public string Urh { get; set; }
        /// <summary>
        /// Carried as a raw int, not as an enum.
        /// </summary>
        [DataMember]
        public int DriverState { get; set; }
        [DataMember]
        public double? GpsLatitude { get; set; }
        [DataMember]
        public double? GpsLongitude { get; set; }
        [DataMember]
        public string AbilityString { get; set; }
        [DataMember]
        public DateTime ValidityTimestamp { get; set; }
        [DataMember]
        public string DriverName { get; set; }
        [DataMember]
        public double Bearing { get; set; }
    }
}
