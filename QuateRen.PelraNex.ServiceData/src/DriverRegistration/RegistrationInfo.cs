/*
 * Summary of one driver's registration: an optional data id, state and date, name, Urh, email,
 * taxi licence number and a HasDraft flag.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
    public class RegistrationInfo
    {
        /// <summary>
        /// The data id and the registration date may be null, unlike DriverId.
        /// </summary>
        public long? DriverRegistrationDataId { get; set; }
        public DriverRegistrationState DriverRegistrationState { get; set; }
        public DateTime? DriverRegistrationDate { get; set; }
        public long DriverId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Urh { get; set; }
        public string Email { get; set; }
        public string TaxiLicenseNumber { get; set; }
        public bool HasDraft { get; set; }
    }
}
