/*
 * Request type that wraps one AcceptRideInfo payload on top of RequestBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class AcceptRideRequest : RequestBase
    {
        public AcceptRideInfo AcceptRideInfo { get; set; }
    }
}
