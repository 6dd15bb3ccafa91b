/*
 * Request naming a ride by identifier with a yes-or-no answer to its pending payment.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide
{
    public class AcceptPendingPaymentRequest : RequestBase
    {
        public long RideId { get; set; }

        public bool IsAccepted { get; set; }
    }
}
