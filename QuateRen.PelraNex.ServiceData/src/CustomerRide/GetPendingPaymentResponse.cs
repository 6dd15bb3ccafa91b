/*
 * Response returning a single UnpaidRide from the PendingRide namespace as the pending payment,
 * not a list.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide
{
    public class GetPendingPaymentResponse : ResponseBase
    {
        public UnpaidRide PendingPayment { get; set; }
    }
}
