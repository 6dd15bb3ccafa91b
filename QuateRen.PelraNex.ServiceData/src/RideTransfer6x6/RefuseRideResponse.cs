/*
 * Data contract answering a ride refusal with a single success flag.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class RefuseRideResponse
    {
        [DataMember]
        public bool IsSuccessful { get; set; }
    }
}
