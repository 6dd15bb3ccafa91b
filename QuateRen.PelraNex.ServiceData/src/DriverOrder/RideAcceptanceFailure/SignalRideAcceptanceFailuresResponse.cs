/*
 * Returns the submitted ride ids that were not handled.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder.RideAcceptanceFailure
{
    public class SignalRideAcceptanceFailuresResponse : ResponseBase
    {
        public long[] NotHandledRideIds { get; set; }
    }
}
