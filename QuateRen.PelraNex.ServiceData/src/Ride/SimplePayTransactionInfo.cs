/*
 * SimplePay transaction record with creator and modifier audit fields, both reference numbers,
 * amount, card registration flag and overall state.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride
{
    public class SimplePayTransactionInfo
    {
        public long Id { get; set; }

        public long CreatedBy { get; set; }

        public DateTime CreationDate { get; set; }

        public long ModifiedBy { get; set; }

        public DateTime ModificationDate { get; set; }

        public string OrderReferenceNumber { get; set; }

        public string SimplePayReferenceNumber { get; set; }

        public bool IsCardRegistration { get; set; }

        public double Amount { get; set; }

        /// <summary>
        /// Nullable, so null means no completion time is recorded.
        /// </summary>
        public DateTime? CompletedTime { get; set; }

        public SimplePayTransactionState OverallState { get; set; }
    }
}
