using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride
{
    /// <summary>
    /// AdminOnBoard GetDriverImageForRide végpont válasza
    /// </summary>
    public class GetDriverImageForRideResponse : ResponseBase
    {
        /// <summary>
        /// Kép bájtjai
        /// </summary>
        public byte[] ImageData { get; set; }
    }
}
