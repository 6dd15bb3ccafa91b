namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerPollRide {

    /// <summary>
    /// Driver and car details shown to the passenger while a ride is being polled.
    /// </summary>
    public class DriverInfo {

        public string RegistrationPlate { get; set; }

        public string CarBrand { get; set; }

        public string CarType { get; set; }

        public string FirstName { get; set; }

        public byte[] ProfilPicture { get; set; }

        public string BrandName { get; set; }

        /// <summary>
        /// Nullable so that a ride without a known driver position can send no coordinates rather
        /// than zero, which is a real place.
        /// </summary>
        public double? DriverLatitude { get; set; }

        public double? DriverLongitude { get; set; }

        /// <summary>
        ///  Rotation degree. Oriented clockwise.
        /// </summary>
        public double DriverBearing { get; set; }

        /// <summary>
        /// Might be NOT NULL in Registration Phase, but might NOT TRUE after Registration!!
        /// </summary>
        public double? DriverRating { get; set; }

        public long DriverId { get; set; }

        public string DriverPhoneNumber { get; set; }
    }
}
