/*
 * Data for receipt creation. ReceiptHeadInfo holds issuer, orderer, ride and total amounts, with a
 * list of ReceiptRowInfo lines. InsertReceiptResponse returns call ids for the insert and the file
 * generation, and SendReceiptViaEmailData refers back to an insert call id to mail the result. Net
 * and VAT amounts are nullable while gross amounts are not, so gross is the only figure every head
 * and row must carry.
 */
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.Receipt
{
    /// <summary>
    /// Two call ids, one for inserting the receipt and one for generating its file, plus a flag set
    /// when no receipt was created.
    /// </summary>
    public class InsertReceiptResponse
    {
        public long InsertReceiptCallId { get; set; }
        public long GenerateReceiptFileCallId { get; set; }
        public bool ReceiptWasNotCreated { get; set; }
    }

    public class ReceiptHeadInfo
    {
        /// <summary>
        /// Net and VAT totals are nullable, so only the gross total is always present.
        /// </summary>
        public double? TotalNetAmount { get; set; }
        public double TotalGrossAmount { get; set; }
        public double? VATAmount { get; set; }
        public string Currency { get; set; }
        public DateTime IssueDate { get; set; }
        public DateTime DueDate { get; set; }
        public string IssuerName { get; set; }
        public string IssuerAddressStreet { get; set; }
        public string IssuerTaxNumber { get; set; }
        public string OrdererName { get; set; }
        public string OrdererAddressStreet { get; set; }
        public DateTime? RideCloseTime { get; set; }
        public int? RidePaymentType { get; set; }
        public bool IsSmallAmountTaxPayer { get; set; }
        public string Notes { get; set; }
        public string AdditionalData { get; set; }
        public DateTime FulfillmentDate { get; set; }
        public string IssuerAddressCity { get; set; }
        public string IssuerAddressZipCode { get; set; }
        public string OrdererAddressCity { get; set; }
        public string OrdererAddressZipCode { get; set; }
        public string IssuerAddressCountryCode { get; set; }
        public string OrdererAddressCountryCode { get; set; }
        public string ReceiptTitle { get; set; }
        public string IssuerCompanyEntrepreneurLicenseNumber { get; set; }
        public string DriverPlateNumber { get; set; }
        public string DriverUrh { get; set; }
        public bool IssuerVatExemptStatus { get; set; }
        public long? CustomerId { get; set; }
        public long DriverId { get; set; }
        public long? IssuerCompanyId { get; set; }
        public long TaxiBrandId { get; set; }
        public long ServiceAreaId { get; set; }
        public long? RideId { get; set; }
        /// <summary>
        /// Line items of the receipt; the head totals are separate fields and are not computed from
        /// this list here.
        /// </summary>
        public List<ReceiptRowInfo> ReceiptRowList { get; set; }
        public ReceiptImagingType ReceiptImagingType { get; set; }
        public ReceiptIssueReason ReceiptIssueReason { get; set; }
        public ReceiptPaymentMethod PaymentMethod { get; set; }
        public ReceiptType ReceiptType { get; set; }
        /// <summary>
        /// Nullable id of the original receipt a storno refers to.
        /// </summary>
        public long? StornoOriginalReceiptId { get; set; }
        public long? OrdererCompanyId { get; set; }
        public string OrdererTaxNumber { get; set; }
        public string OrdererTaxNumberCountryCode { get; set; }
    }

    /// <summary>
    /// One receipt line: description, nullable net amount, VAT rate, VAT amount and unit price, a
    /// required gross amount, unit name and quantity.
    /// </summary>
    public class ReceiptRowInfo
    {
        public string Description { get; set; }
        public double? NetAmount { get; set; }
        public double GrossAmount { get; set; }
        public double? VATRate { get; set; }
        public double? VATAmount { get; set; }
        public double? UnitPrice { get; set; }
        public string UnitName { get; set; }
        public double UnitQuantity { get; set; }
    }

    /// <summary>
    /// Mail request that points to an earlier insert by its call id, with a culture code, a
    /// recipient and a string-to-string parameter map.
    /// </summary>
    public class SendReceiptViaEmailData
    {
        public long InsertReceiptCallId { get; set; }
        public string CultureCode { get; set; }
        public string Recipient { get; set; }
        public Dictionary<string, string> Parameters { get; set; }
    }
}
