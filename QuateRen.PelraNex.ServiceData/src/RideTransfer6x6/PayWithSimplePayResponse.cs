/*
 * Data contract answering a SimplePay payment with a success flag and a voucher amount.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class PayWithSimplePayResponse
    {
        [DataMember]
        public bool IsSuccessful { get; set; }

        [DataMember]
        public double VoucherAmount { get; set; }
    }
}
