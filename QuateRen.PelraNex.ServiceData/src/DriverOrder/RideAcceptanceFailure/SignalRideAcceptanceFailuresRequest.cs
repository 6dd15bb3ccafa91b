/*
 * Reports acceptance failures for several rides at once through an array of ride ids.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder.RideAcceptanceFailure
{
    public class SignalRideAcceptanceFailuresRequest : RequestBase
    {
        public long[] RideIds { get; set; }
    }
}
