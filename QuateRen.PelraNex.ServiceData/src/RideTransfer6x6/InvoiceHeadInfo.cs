/*
 * Data contract for an invoice head: recipient and issuer names, addresses and tax numbers, net,
 * gross and VAT totals, invoice number, optional ride id, issue, due and fulfillment dates, the
 * invoice rows, an image as raw bytes and an InvoiceNumberToStorno value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class InvoiceHeadInfo
    {
        [DataMember]
        public string RecipientName { get; set; }
        [DataMember]
        public string RecipientTaxNumber { get; set; }
        [DataMember]
        public string RecipientAddress { get; set; }
        [DataMember]
        public string IssuerName { get; set; }
        [DataMember]
        public string IssuerAddress { get; set; }
        [DataMember]
        public string IssuerTaxNumber { get; set; }
        /// <summary>
        /// Net and VAT totals are nullable; the gross total always has a value.
        /// </summary>
        [DataMember]
        public double? TotalNetAmount { get; set; }
        [DataMember]
        public double TotalGrossAmount { get; set; }
        [DataMember]
        public double? VATAmount { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        /// <summary>
        /// Nullable, so an invoice may carry no ride id.
        /// </summary>
        [DataMember]
        public long? RideId { get; set; }
        [DataMember]
        public DateTime FulfillmentDate { get; set; }
        [DataMember]
        public DateTime IssueDate { get; set; }
        [DataMember]
        public DateTime DueDate { get; set; }
        /// <summary>
        /// Line items of the invoice, each an InvoiceRowInfo with its own amounts and VAT rate.
        /// </summary>
        [DataMember]
        public List<InvoiceRowInfo> InvoiceRows { get; set; }
        [DataMember]
        public byte[] InvoiceImage { get; set; }
        [DataMember]
        public string InvoiceNumberToStorno { get; set; }
    }
}
