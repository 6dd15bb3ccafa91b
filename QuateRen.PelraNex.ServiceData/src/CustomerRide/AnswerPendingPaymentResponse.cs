/*
 * Response reporting, as two independent flags, whether a transaction was initiated and whether an
 * SP error occurred.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide
{
    public class AnswerPendingPaymentResponse : ResponseBase
    {
        public bool IsTransactionInitiated { get; set; }

        public bool IsSPError { get; set; }
    }
}
