/*
 * Request with a yes-or-no answer, keyed by a ride financial transaction identifier rather than a
 * ride identifier.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide
{
    public class AnswerPendingPaymentRequest : RequestBase
    {
        public long RideFinancialTransactionId { get; set; }

        public bool IsAccepted { get; set; }
    }
}
