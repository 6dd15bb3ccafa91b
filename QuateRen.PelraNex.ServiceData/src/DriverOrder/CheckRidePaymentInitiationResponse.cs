/*
 * Answers the payment-initiation check with a single flag, IsPaymentInitiated.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class CheckRidePaymentInitiationResponse : ResponseBase
    {
        public bool IsPaymentInitiated { get; set; }
    }
}
