/*
 * A driver's profile with name, urh, licence, contact data, three ratings, live state, restriction
 * period and source system.
 */
using QuateRen.PelraNex.Data.Common.DriverLiveState;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxiDrivers
{
    public class TaxiDriver
    {
        public long DriverId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Urh { get; set; }
        public string TaxiLicenseNumber { get; set; }
        public string EmailAddress { get; set; }
        public string PhoneNumberCountryCode { get; set; }
        public string PhoneNumber { get; set; }
        /// <summary>
        /// Ratings are nullable, so a driver without ratings keeps null rather than 0.
        /// </summary>
        public double? CarRating { get; set; }
        public double? DriverRating { get; set; }
        public double? OverallRating { get; set; }
        public DriverLiveState DriverLiveState { get; set; }
        /// <summary>
        /// RestrictedFrom and RestrictedTo are both optional, and this type does not require them
        /// to be set together.
        /// </summary>
        public DateTime? RestrictedFrom { get; set; }
        public DateTime? RestrictedTo { get; set; }
        public SourceSystemType SourceSystemType { get; set; }
    }
}
