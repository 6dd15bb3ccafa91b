/*
 * Header fields for an invoice to be issued. It holds the dates and currency; links to the brand,
 * area, ride, companies, driver and customer; the type, imaging type and payment method; notes;
 * the issue reason; and an optional StornoOriginalInvoiceId.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Invoice
{
    public class InvoiceHeadData
    {
        /// <summary>
        /// Sets all three dates to today's local date with the time zeroed. An object created at
        /// 15:40 on a given day gets that day at 00:00 for the issue, due and fulfillment dates,
        /// until a caller overwrites them.
        /// </summary>
        public InvoiceHeadData()
        {
            var now = DateTime.Now.Date;
            this.IssueDate = now;
            this.DueDate = now;
            this.FulfillmentDate = now;
        }
        public DateTime IssueDate { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime FulfillmentDate { get; set; }
        public string Currency { get; set; }        
        public long TaxiBrandId { get; set; }
        /// <summary>
        /// The nullable ids stay null unless they are set, while TaxiBrandId defaults to 0.
        /// </summary>
        public long? ServiceAreaId { get; set; }
        public long? RideId { get; set; }
        public long? IssuerCompanyId { get; set; }
        public long? RecipientCompanyId { get; set; }
        public long? DriverId { get; set; }
        public long? CustomerId { get; set; }
        public string InvoiceTitle { get; set; }
        public InvoiceType InvoiceType { get; set; }
        public InvoiceImagingType InvoiceImagingType { get; set; }
        public InvoicePaymentMethod PaymentMethod { get; set; }
        public string Notes { get; set; }
        public long? StornoOriginalInvoiceId { get; set; }
        public InvoiceIssueReason InvoiceIssueReason { get; set; }
    }
}
