/*
 * Reports success as a flag plus a message, both marked DataMember for data-contract
 * serialization.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.IVR
{
    [DataContract]
    public class SetRideIdForCallResponse
    {
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public bool IsSuccessful { get; set; }
    }
}
