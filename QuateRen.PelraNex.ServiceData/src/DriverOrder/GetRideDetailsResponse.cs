/*
 * Wraps the requested ride's details in a single RideInfo object.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class GetRideDetailsResponse : ResponseBase
    {
        public RideInfo RideDetails { get; set; }
    }
}
