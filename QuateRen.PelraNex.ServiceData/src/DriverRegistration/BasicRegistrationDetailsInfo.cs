/*
 * Holds a driver's basic registration details: name, Urh, phone with country code, e-mail, company
 * tax id and a password pair.
 */
using System;
using System.Runtime.Serialization;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
    [Serializable]
    public class BasicRegistrationDetailsInfo : RegistrationInfoBase
    {
        /// <summary>
        /// OptionalField lets serialized data without this field still deserialize.
        /// </summary>
        [OptionalField]
        private string _taxiLicenseNumber;
        /// <summary>
        /// Obsolete makes each compiled use of the property raise a warning; the property still
        /// reads and writes the field.
        /// </summary>
        [Obsolete("Ez a mező a DriverServiceArea-hoz tartozik már")]
        public string TaxiLicenseNumber { get { return _taxiLicenseNumber; } set { _taxiLicenseNumber = value; } }
        public long DriverId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Urh { get; set; }
        public string PhoneNumberCountryCode { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string ConfirmPassword { get; set; }
        public string CompanyTaxID { get; set; }

        /// <summary>
        /// Sets both password fields to null in one chained assignment.
        /// </summary>
        public void ClearPasswords() => Password = ConfirmPassword = null;
    }
}
