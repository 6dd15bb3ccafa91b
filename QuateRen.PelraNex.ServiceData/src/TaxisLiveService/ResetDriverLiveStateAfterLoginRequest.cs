/*
 * Request carrying a driver id and the sender's timestamp.
 */
using System;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class ResetDriverLiveStateAfterLoginRequest
    {
        [DataMember]
        public long DriverId { get; set; }

        [DataMember]
        public DateTime SenderTimeStamp { get; set; }
    }
}
