/*
 * Serializable refund input: the SimplePay transaction id and the amount to refund as a double.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    [Serializable]
    public class StartSimplePayRefundOnSimplePayTransactionRequestObject
    {
        public long SimplePayTransactionID { get; set; }
        public double AmountToRefund { get; set; }
    }
}
