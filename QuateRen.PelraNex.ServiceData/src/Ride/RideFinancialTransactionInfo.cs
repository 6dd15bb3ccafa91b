using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride
{
    /// <summary>
    /// One money movement tied to a ride, with card-payment partner details that only apply to
    /// corporate payments.
    /// </summary>
    public class RideFinancialTransactionInfo
    {
        public long Id { get; set; }

        public virtual double Amount { get; set; }

        public virtual string Currency { get; set; }

        public virtual string Reason { get; set; }

        public virtual string BankTransactionReferenceNumber { get; set; }

        /// <summary>
        /// Null while the transaction has not completed.
        /// </summary>
        public virtual DateTime? CompletionDate { get; set; }

        public PaymentType PaymentType { get; set; }

        /// <summary>
        /// Smart4Pay partner identifier.
        /// </summary>
        public string PartnerName { get; set; }

        /// <summary>
        /// Smart4Pay B2B payment asset, describes the corporate customer/company.
        /// </summary>
        public string B2BPaymentAsset { get; set; }

        /// <summary>
        /// Smart4Pay Cost Center identifier, can be cost center name or number, or null if no exist.
        /// It must be defined in a 'b2b_payment_asset' item.
        /// </summary>
        public string CostCenterName { get; set; }

        /// <summary>
        /// Smart4Pay order description, defined in a 'b2b_payment_asset' item.
        /// </summary>
        public string Division { get; set; }
    }
}
