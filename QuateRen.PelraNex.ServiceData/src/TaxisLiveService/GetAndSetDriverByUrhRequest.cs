/*
 * Request identifying a driver by Urh string within a taxi brand, stamped with the time of the
 * call.
 */
using System;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class GetAndSetDriverByUrhRequest
    {
        [DataMember]
        public DateTime CallTime { get; set; }

        [DataMember]
        public string Urh { get; set; }

        [DataMember]
        public long TaxiBrandId { get; set; }
    }
}
