/*
 * Data for issuing an invoice from a gross amount on one ride: the issuer and recipient
 * participants, the ride id, a description and the reason for issue.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.WorkList
{
    public class InvoiceFromAmountWithRideData
    {
        public InvoiceIssuerParticipant IssuerParticipant { get; set; }
        public InvoiceRecipientParticipant RecipientParticipant { get; set; }
        public long RideId { get; set; }
        public double GrossAmount { get; set; }
        public string Description { get; set; }
        public InvoiceIssueReason InvoiceIssueReason { get; set; }
    }
}
