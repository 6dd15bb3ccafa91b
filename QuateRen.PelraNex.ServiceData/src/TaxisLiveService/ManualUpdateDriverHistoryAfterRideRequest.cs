/*
 * Request carrying a driver id, a position, a DriverLiveState, the sender's timestamp and an
 * optional more-ride flag.
 */
using System;
using System.Runtime.Serialization;
using QuateRen.PelraNex.Data.Common.DriverLiveState;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class ManualUpdateDriverHistoryAfterRideRequest
    {
        [DataMember]
        public long DriverId { get; set; }
        [DataMember]
        public double Latitude { get; set; }
        [DataMember]
        public double Longitude { get; set; }
        [DataMember]
        public DriverLiveState DriverLiveState { get; set; }
        [DataMember]
        public DateTime SenderTimeStamp { get; set; }
        /// <summary>
        /// The flag is nullable, so besides true and false it can be left unset.
        /// </summary>
        [DataMember]
        public bool? HasMoreRide { get; set; }
    }
}
