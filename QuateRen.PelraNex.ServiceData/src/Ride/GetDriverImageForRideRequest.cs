using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride
{
    /// <summary>
    /// AdminOnBoard GetDriverImageForRide végpont bemenő paramétere
    /// </summary>
    public class GetDriverImageForRideRequest : RequestBase
    {
        /// <summary>
        /// Az út azonosítója
        /// </summary>
        public long RideId { get; set; }
    }
}
