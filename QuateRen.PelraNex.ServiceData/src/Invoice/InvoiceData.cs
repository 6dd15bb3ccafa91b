/*
 * Bundles all the data for one invoice: the issuer, the recipient, the head data and the list of
 * rows.
 */
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.Invoice
{
    public class InvoiceData
    {
        public InvoiceIssuerParticipant IssuerParticipant { get; set; }
        public InvoiceRecipientParticipant RecipientParticipant { get; set; }
        public InvoiceHeadData InvoiceHead { get; set; }
        public List<InvoiceRowData> InvoiceRows { get; set; }
    }
}
