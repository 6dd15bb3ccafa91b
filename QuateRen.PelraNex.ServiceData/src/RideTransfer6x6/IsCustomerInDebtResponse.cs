/*
 * Data contract returning the debt answer, a success flag and an error message text.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class IsCustomerInDebtResponse
    {
        [DataMember]
        public bool IsCustomerInDebt { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }

        [DataMember]
        public bool IsSuccessful { get; set; }
    }
}
