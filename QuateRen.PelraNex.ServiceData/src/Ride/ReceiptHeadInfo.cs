using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride
{
    /// <summary>
    /// Header data for a printed ride receipt or invoice, with the amounts, issuer, orderer and
    /// payment details used to render it.
    /// </summary>
    public class ReceiptHeadInfo
    {
        /// <summary>
        /// Net and VAT amounts are nullable while the gross total is not, so a receipt without a
        /// VAT breakdown still carries its gross sum.
        /// </summary>
        public double? TotalNetAmount { get; set; }

        public double TotalGrossAmount { get; set; }

        public double? VATAmount { get; set; }

        public string Currency { get; set; }

        public DateTime IssueDate { get; set; }

        public string ReceiptNumber { get; set; }

        public DateTime DueDate { get; set; }

        public string IssuerName { get; set; }

        public string IssuerAddressStreet { get; set; }

        public string IssuerTaxNumber { get; set; }

        public string OrdererName { get; set; }

        public string OrdererAddressStreet { get; set; }

        public string OrdererTaxNumber { get; set; }

        public DateTime? RideCloseTime { get; set; }

        /// <summary>
        /// Kept alongside the PaymentMethod enum; both describe how the ride was paid.
        /// </summary>
        public int? RidePaymentType { get; set; }

        /// <summary>
        /// The issuer's tax status may change which tax fields are shown on the printed receipt.
        /// </summary>
        public bool IsSmallAmountTaxPayer { get; set; }

        public string Notes { get; set; }

        public string AdditionalData { get; set; }

        public DateTime FulfillmentDate { get; set; }

        /// <summary>
        /// Gets or sets the text which should be printed as ticket/invoice/receipt title.
        /// </summary>
        public string ReceiptTitle { get; set; }

        /// <summary>
        /// ISO 2 digit country code of the country in which the customer's provided tax number was issued.
        /// </summary>
        public string OrdererTaxNumberCountryCode { get; set; }

        public string IssuerCompanyEntrepreneurLicenseNumber { get; set; }

        public string DriverPlateNumber { get; set; }

        /// <summary>
        /// Driver identifier in the same form as the Urh fields used by the partner dispatch
        /// messages.
        /// </summary>
        public string DriverUrh { get; set; }

        public PaymentType PaymentMethod { get; set; }

        public ReceiptType ReceiptType { get; set; }

        public string IssuerAddressCity { get; set; }

        public string IssuerAddressZipCode { get; set; }

        public string OrdererAddressCity { get; set; }

        public string OrdererAddressZipCode { get; set; }

        /// <summary>
        /// ISO 2 digit counrty code of the country in which the issuer company is seated.
        /// </summary>
        public string IssuerAddressCountryCode { get; set; }

        /// <summary>
        /// ISO 2 digit counrty code of the country in which the customer is seated.
        /// </summary>
        public string OrdererAddressCountryCode { get; set; }
    }
}
