/*
 * Serializable invoice creation input: the invoice data plus a previous call id that may be null.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Invoice;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    [Serializable]
    public class CreateInvoiceRequestObject
    {
        public InvoiceData InvoiceData { get; set; }
        public long? PreviousCallId { get; set; }
    }
}
