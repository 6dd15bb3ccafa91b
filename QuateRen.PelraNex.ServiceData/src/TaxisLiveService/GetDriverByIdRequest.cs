/*
 * Request looking a driver up by id, with an optional, nullable timestamp.
 */
using System;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class GetDriverByIdRequest
    {
        [DataMember]
        public DateTime? Timestamp { get; set; }

        [DataMember]
        public long DriverId { get; set; }
    }
}
