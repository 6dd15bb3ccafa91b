namespace QuateRen.PelraNex.ServiceData.DTOs.Ride
{
    /// <summary>
    /// RideId is the numeric key; SerialNumber is the text identifier.
    /// </summary>
    public class MinimalRideInfo
    {
        /// <summary>
        /// Utazás egyedi azonosítója
        /// </summary>
        public long RideId { get; set; }

        /// <summary>
        /// Utazás azonosítója
        /// </summary>
        public string SerialNumber { get; set; }
    }
}
