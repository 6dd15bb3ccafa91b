/*
 * Request carrying a driver id, the sender's timestamp, a from-position and a DriverLiveState
 * value, all serialized as data members.
 */
using System;
using System.Runtime.Serialization;
using QuateRen.PelraNex.Data.Common.DriverLiveState;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class CheckAndSetDriverIsAlmostThereRequest
    {
        /// <summary>
        /// No Name is set on these members, so the lower-case property names are also the wire
        /// names. Renaming one changes the contract.
        /// </summary>
        [DataMember]
        public long driverId {get; set;}
        [DataMember]
        public DateTime senderTimeStamp { get; set; }
        [DataMember]
        public double latitudeFrom { get; set; }
        [DataMember]
        public double longitudeFrom { get; set; }
        [DataMember]
        public DriverLiveState driverLiveState { get; set; }
    }
}
