/*
 * Returns the gross total and the ids of the insert, send and file-generation calls, plus a flag
 * that marks when no invoice was created.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Invoice
{
    public class InsertInvoiceResponse
    {
        public long InsertInvoiceCallId { get; set; }
        public double TotalGrossAmount { get; set; }
        public long SendInvoiceToNavCallId { get; set; }
        public long GenerateInvoiceFileCallId { get; set; }
        public bool InvoiceWasNotCreated { get; set; }
    }
}
