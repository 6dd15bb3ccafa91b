/*
 * Data contract request that sends a driver's id with the time of that driver's last closed ride.
 */
using System;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    /// <summary>
    /// Az UpdateLastRideClosedTime TaxisLiveService végpont bemenő paramétere
    /// </summary>
    [DataContract]
    public class UpdateLastRideClosedTimeRequest
    {
        /// <summary>
        /// DataContractSerializer writes only the members marked DataMember, so a new field needs
        /// this attribute to be sent.
        /// </summary>
        [DataMember]
        public long DriverId { get; set; }

        [DataMember]
        public DateTime LastRideClosedTime { get; set; }
    }
}
