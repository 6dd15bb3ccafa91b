/*
 * Wraps one RefuseRideInfo payload on top of RequestBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class RefuseRideRequest : RequestBase
    {
        public RefuseRideInfo RefuseRideInfo { get; set; }
    }
}
