/*
 * Data contract answering a ride decline with a single success flag.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class DeclineRideResponse
    {
        [DataMember]
        public bool IsSuccessful { get; set; }
    }
}
