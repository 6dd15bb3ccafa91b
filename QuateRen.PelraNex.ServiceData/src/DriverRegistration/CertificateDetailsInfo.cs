using System;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
    /// <summary>
    /// Licence numbers and expiry dates entered at registration.
    /// </summary>
    [Serializable]
    public class CertificateDetailsInfo : RegistrationInfoBase
    {
        /// <summary>
        /// Vezetői engedély száma.
        /// </summary>
        public string DrivingLicenceNumber { get; set; }

        public DateTime? DrivingLicenceExpiration { get; set; }

        /// <summary>
        /// Taxi vezetői engedély száma.
        /// </summary>
        public string TaxiDrivingLicenceNumber { get; set; }

        /// <summary>
        /// Taxi vezetői engedély lejárata.
        /// </summary>
        public DateTime? TaxiDrivingLicenceExpiration { get; set; }

        /// <summary>
        /// Dröszt engedély lejárati dátuma.
        /// </summary>
        public DateTime? DrostLicenseNumberExpiration { get; set; }
    }
}
