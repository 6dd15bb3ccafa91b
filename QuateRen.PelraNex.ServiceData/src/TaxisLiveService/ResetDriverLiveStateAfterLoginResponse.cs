/*
 * Response with the same two members as its request: driver id and sender timestamp.
 */
using System;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class ResetDriverLiveStateAfterLoginResponse
    {
        [DataMember]
        public long DriverId { get; set; }

        [DataMember]
        public DateTime SenderTimeStamp { get; set; }
    }
}
