/*
 * Request looking a driver up by email, with an optional timestamp that may be null.
 */
using System;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class GetDriverByEmailRequest
    {
        [DataMember]
        public DateTime? Timestamp { get; set; }

        [DataMember]
        public string Email { get; set; }
    }
}
