/*
 * Serializable input for imaging an invoice: the invoice insert call id, issue date, brand code,
 * imaging type and report culture.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    [Serializable]
    public class InvoiceRequestObject
    {
        public long InsertInvoiceCallId { get; set; }
        public DateTime IssueDate { get; set; }
        public string BrandCode { get; set; }
        public InvoiceImagingType InvoiceImagingType { get; set; }
        public string ReportCulture { get; set; }
    }
}
