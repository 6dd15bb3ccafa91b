/*
 * Request carrying an SOS signal id, the driver id, a latitude and longitude pair and a timestamp,
 * all serialized as data members.
 */
using System;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class CreateSOSSignalRequest
    {
        [DataMember]
        public long SignalId { get; set; }
        [DataMember]
        public long DriverId { get; set; }
        [DataMember]
        public double Latitude { get; set; }
        [DataMember]
        public double Longitude { get; set; }
        [DataMember]
        public DateTime Timestamp { get; set; }
    }
}
