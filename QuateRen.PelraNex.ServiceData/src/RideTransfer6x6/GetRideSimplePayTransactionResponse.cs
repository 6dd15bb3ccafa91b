/*
 * Data contract returning ride SimplePay transactions as a list of RideSimplePayTransaction.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class GetRideSimplePayTransactionResponse
    {
        [DataMember]
        public List<RideSimplePayTransaction> RidesForSimplepay { get; set; }
    }
}
