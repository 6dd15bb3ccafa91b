/*
 * Links a call id to a ride id. DataMember marks both properties for data-contract serialization.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.IVR
{
    [DataContract]
    public class SetRideIdForCallRequest
    {
        [DataMember]
        public string CallId { get; set; }
        [DataMember]
        public long RideId { get; set; }
    }
}
