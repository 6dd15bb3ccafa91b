/*
 * Request pairing a driver id with the call time to record.
 */
using System;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class SetCallDriverHistoryRequest
    {
        [DataMember]
        public long DriverId { get; set; }
        [DataMember]
        public DateTime CallTime { get; set; }
    }
}
