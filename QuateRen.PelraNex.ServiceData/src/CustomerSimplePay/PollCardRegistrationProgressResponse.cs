/*
 * Poll result as flags for finished, succeeded and waiting for SP, plus a payment reference
 * number; each flag is set independently.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerSimplePay
{
    public class PollCardRegistrationProgressResponse : ResponseBase
    {
        public bool CardRegistrationFinished { get; set; }

        public bool CardRegistrationSuccessed { get; set; }

        public bool IsWaitingForSP { get; set; }

        public string SimplePayPaymentReferenceNumber { get; set; }
    }
}
