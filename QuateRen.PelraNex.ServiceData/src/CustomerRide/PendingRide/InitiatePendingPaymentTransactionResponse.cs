/*
 * Response adding one boolean, IsSPError, to the inherited ResponseBase members.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide
{
    public class InitiatePendingPaymentTransactionResponse : ResponseBase
    {
        public bool IsSPError { get; set; }
    }
}
