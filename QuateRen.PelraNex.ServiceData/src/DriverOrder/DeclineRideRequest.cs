/*
 * Wraps one DeclineRideInfo as the payload of a decline request.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class DeclineRideRequest : RequestBase
    {
        public DeclineRideInfo DeclineRideInfo { get; set; }
    }
}
