/*
 * Data contract answering a close-without-pay request with a success flag.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class CloseRideWithoutPayResponse
    {
        [DataMember]
        public bool IsSuccessful { get; set; }
    }
}
