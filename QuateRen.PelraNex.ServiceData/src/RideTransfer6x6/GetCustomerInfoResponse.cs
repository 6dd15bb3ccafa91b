/*
 * Data contract returning customer lookup success and a nullable customer id.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class GetCustomerInfoResponse
    {
        [DataMember]
        public bool IsSuccessful { get; set; }

        [DataMember]
        public long? CustomerId { get; set; }

        /// <summary>
        /// FirstName, LastName and Email carry no DataMember attribute, so DataContractSerializer
        /// leaves them out.
        /// </summary>
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
    }
}
