/*
 * Data contract for a driver accepting a ride: ride and driver ids, the driver's Urh, vehicle
 * plate, brand and type, and an optional GPS position.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class AcceptRideRequest
    {
        [DataMember]
        public long RideId { get; set; }

        [DataMember]
        public long DriverId { get; set; }

        [DataMember]
        public string Urh { get; set; }

        [DataMember]
        public string PlateNumber { get; set; }

        [DataMember]
        public string CarBrand { get; set; }

        [DataMember]
        public string CarType { get; set; }

        /// <summary>
        /// Both coordinates are nullable, so the position may be absent.
        /// </summary>
        [DataMember]
        public double? GpsLatitude { get; set; }

        [DataMember]
        public double? GpsLongitude { get; set; }
    }
}
