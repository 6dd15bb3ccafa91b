/*
 * Holds one invoice's amount and currency, recipient name, address and tax number, note, file
 * field and its dates, together with its InvoiceType.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride
{
    public class InvoiceInfo
    {
        public DateTime CreationDate { get; set; }

        public string InvoiceNumber { get; set; }

        public double Amount { get; set; }

        public string Currency { get; set; }

        public virtual string Note { get; set; }

        public virtual string InvoiceName { get; set; }

        public virtual string InvoiceAddress { get; set; }

        public virtual string TaxNumber { get; set; }

        public string OriginalFile { get; set; }

        public DateTime IssueDate { get; set; }

        public DateTime CompletionDate { get; set; }

        /// <summary>
        /// DueDate is nullable while IssueDate and CompletionDate are not, so only the due date can
        /// be left empty; the others default to DateTime.MinValue.
        /// </summary>
        public DateTime? DueDate { get; set; }

        public InvoiceType InvoiceType { get; set; }
    }
}
