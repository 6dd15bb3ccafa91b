namespace QuateRen.PelraNex.ServiceData.DTOs.Ride
{
    /// <summary>
    /// Just enough to identify a driver: the ID, email address and URH.
    /// </summary>
    public class MinimalDriverInfo
    {
        /// <summary>
        /// Taxis egyedi azonosítója
        /// </summary>
        public long DriverId { get; set; }

        /// <summary>
        /// Taxis E-mail címe
        /// </summary>
        public string DriverEmailAddress { get; set; }

        /// <summary>
        /// Taxis URH-a
        /// </summary>
        public string DriverUrh { get; set; }
    }
}
