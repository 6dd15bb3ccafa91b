/*
 * Data contract answering a driver disconnect with a single success flag.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class DisconnectDriverResponse
    {
        [DataMember]
        public bool IsSuccessful { get; set; }
    }
}
