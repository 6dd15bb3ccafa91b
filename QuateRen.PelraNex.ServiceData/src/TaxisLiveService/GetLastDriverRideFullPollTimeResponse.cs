/*
 * Response with a nullable time, so a missing poll time is sent as null.
 */
using System;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class GetLastDriverRideFullPollTimeResponse
    {
        [DataMember]
        public DateTime? LastFullPollTime { get; set; }
    }
}
