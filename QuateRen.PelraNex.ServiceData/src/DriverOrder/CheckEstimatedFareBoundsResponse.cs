/*
 * Tells whether the submitted fare differs from the estimated bounds for the ride.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class CheckEstimatedFareBoundsResponse : ResponseBase
    {
        public bool IsFareDifferentThanEstimated { get; set; }
    }
}
