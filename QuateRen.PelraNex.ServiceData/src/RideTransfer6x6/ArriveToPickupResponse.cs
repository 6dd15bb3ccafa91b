/*
 * Data contract answering the arrival-at-pickup report with a success flag.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class ArriveToPickupResponse
    {
        [DataMember]
        public bool IsSuccessful { get; set; }
    }
}
