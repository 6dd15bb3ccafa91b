/*
 * Records a SimplePay timeout by order reference number and received date.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    public class SetTimeoutReceivedOnSimplePayTransactionRequestObject
    {
        public string OrderReferenceNumber { get; set; }
        public DateTime ReceivedDate { get; set; }
    }
}
