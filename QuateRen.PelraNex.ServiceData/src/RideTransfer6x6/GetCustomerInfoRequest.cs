/*
 * Data contract looking up a customer by phone number.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class GetCustomerInfoRequest
    {
        [DataMember]
        public string PhoneNumber { get; set; }
    }
}
