/*
 * Request for a driver list, with a timestamp and optional brand and service-area filters.
 */
using System;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class GetAllDriversRequest
    {
        [DataMember]
        public DateTime Timestamp { get; set; }
        /// <summary>
        /// Unlike Timestamp, both filters are nullable, so either can be left without a value.
        /// </summary>
        [DataMember]
        public long? BrandId { get; set; }
        [DataMember]
        public long? ServiceAreaId { get; set; }
    }
}
