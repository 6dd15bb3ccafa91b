/*
 * Asks, by RideId, whether payment for that ride has started.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class CheckRidePaymentInitiationRequest : RequestBase
    {
        public long RideId { get; set; }
    }
}
