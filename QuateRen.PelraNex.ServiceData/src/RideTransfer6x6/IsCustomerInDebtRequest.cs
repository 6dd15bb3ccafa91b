/*
 * Data contract asking about customer debt for an array of phone numbers.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class IsCustomerInDebtRequest
    {
        [DataMember]
        public string[] PhoneNumbers { get; set; }
    }
}
