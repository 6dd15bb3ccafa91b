/*
 * A flat read-side view of a stored invoice. It holds the identity and totals; the linked driver,
 * customer and ride; the head data; issuer and recipient names and tax numbers; the payment
 * method; and both addresses spread over separate string fields instead of InvoiceAddress objects.
 */
using System;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.Invoice
{
    public class InvoiceHeadInfo
    {
        public long Id { get; set; }
        public DateTime CreationDate { get; set; }
        /// <summary>
        /// The gross total is required, while the net and VAT amounts below are nullable, so either
        /// of those can be missing.
        /// </summary>
        public double TotalGrossAmount { get; set; }
        public string InvoiceNumber { get; set; }

        public long? DriverId { get; set; }
        public long? CustomerId { get; set; }
        public long? RideId { get; set; }
        public DateTime? RideCloseTime { get; set; }
        public InvoiceType InvoiceType { get; set; }

        //invoice head data
        public string RecipientTaxNumber { get; set; }
        public double? TotalNetAmount { get; set; }
        public double? VatAmount { get; set; }
        public string Currency { get; set; }
        public DateTime IssueDate { get; set; }
        public DateTime DueDate { get; set; }


        //issuer infos
        public string IssuerName { get; set; }
        public string IssuerTaxNumber { get; set; }
        public string RecipientName { get; set; }

        //ride infos
        public PaymentType PaymentMethod { get; set; }

        /// <summary>
        /// Issuer address parts are flat strings, so anyone who needs one address line must join
        /// them, as InvoiceAddress.AddressFull does.
        /// </summary>
        public string IssuerAddressCountryCode { get; set; }
        public string IssuerAddressZipCode { get; set; }
        public string IssuerAddressCity { get; set; }
        public string IssuerAddressStreet { get; set; }

        /// <summary>
        /// Recipient address parts use the same flat layout as the issuer parts above.
        /// </summary>
        public string RecipientAddressCountryCode { get; set; }
        public string RecipientAddressZipCode { get; set; }
        public string RecipientAddressCity { get; set; }
        public string RecipientAddressStreet { get; set; }


        public string InvoiceTitle { get; set; }
    }
}
