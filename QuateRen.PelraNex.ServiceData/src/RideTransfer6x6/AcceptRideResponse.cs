/*
 * Data contract answering a ride acceptance with a single success flag.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class AcceptRideResponse
    {
        [DataMember]
        public bool IsSuccessful { get; set; }
    }
}
