/*
 * Data contract answering the boarding report with a single success flag.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class BoardCustomerResponse
    {
        [DataMember]
        public bool IsSuccessful { get; set; }
    }
}
