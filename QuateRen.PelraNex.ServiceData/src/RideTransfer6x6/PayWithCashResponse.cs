/*
 * Data contract answering a cash payment with a single success flag.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class PayWithCashResponse
    {
        [DataMember]
        public bool IsSuccessful { get; set; }
    }
}
