/*
 * One refund attempt on a SimplePay transaction, linked by SimplePayTransactionId; finish time and
 * success stay nullable while no outcome is recorded.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride
{
    public class SimplePayTransactionRefundInfo
    {
        public DateTime CreationDate { get; set; }

        public double RefundedAmount { get; set; }

        public DateTime RefundStarted { get; set; }

        public string SimplePayResponse { get; set; }

        public DateTime? RefundFinished { get; set; }

        public bool? IsSuccessful { get; set; }

        public long SimplePayTransactionId { get; set; }
    }
}
