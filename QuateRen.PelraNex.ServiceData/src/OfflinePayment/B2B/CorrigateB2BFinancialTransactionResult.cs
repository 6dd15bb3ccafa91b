/*
 * Result that holds a success flag, a message, a partner name, an array of quota text lines and
 * one email recipient.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.OfflinePayment.B2B
{
    public class CorrigateB2BFinancialTransactionResult
    {
        public bool IsSuccessful { get; set; }
        public string Message { get; set; }
        public string PartnerName { get; set; }
        public string[] QuotaInformation { get; set; }
        public string EmailRecipient { get; set; }
    }
}
