/*
 * Data contract asking for SimplePay transactions by a list of order reference numbers.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class GetRideSimplePayTransactionRequest
    {
        [DataMember]
        public List<string> OrderReferenceNumbers { get; set; }
    }
}
