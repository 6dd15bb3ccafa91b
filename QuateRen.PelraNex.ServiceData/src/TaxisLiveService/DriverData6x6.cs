/*
 * One driver's record inside Refresh6x6DriverRequest: Urh, optional GPS position, numeric state,
 * ability string, validity timestamp, name and bearing.
 */
using System;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class DriverData6x6
    {
        [DataMember]
        public string Urh { get; set; }
        /// <summary>
        /// Latitude and longitude are each nullable, so a record may carry no position, or only one
        /// of the two values.
        /// </summary>
        [DataMember]
        public double? GpsLatitude { get; set; }
        [DataMember]
        public double? GpsLongitude { get; set; }
        /// <summary>
        /// DriverState is a plain int rather than an enum, so the type does not limit its values.
        /// </summary>
        [DataMember]
        public int DriverState { get; set; }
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
