/*
 * Payment outcome: an availability flag, a ValidationResult, quota information as a string array
 * and an email recipient.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
    public class PayWithTaxiPayResponse : ResponseBase
    {
        public bool IsAvailable { get; set; }

        public ValidationResult ValidationResult { get; set; }

        public string[] QuotaInformation { get; set; }

        public string EmailRecipient { get; set; }
    }
}
