/*
 * A serializable set of driver and company details that adds to the registration base fields. The
 * fields fall into groups: the driver's identity and licence, company contact data, driver birth
 * data, and company registration and tax data.
 */
using QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    [Serializable]
    public class DriverContractDetailsInfo : RegistrationInfoBase
    {
        public string DriverName { get; set; }
        public string DriverPersonalAddress { get; set; }
        public string DriverTaxiLicenseNumber { get; set; }

        public string CompanyPhoneNumber { get; set; }
        public string CompanyEmailAddress { get; set; }
        public string CompanyPostalAddress { get; set; }
        public string DriverBirthPlace { get; set; }
        /// <summary>
        /// The birth date is a string, so whoever fills it decides the format, and nothing here
        /// parses it.
        /// </summary>
        public string DriverBirthDate { get; set; }
        public string DriverMotherName { get; set; }

        public string CompanyName { get; set; }
        public string CompanyBaseAddress { get; set; }
        public string CompanyRegNumber { get; set; }
        public string CompanyTaxNumber { get; set; }
        public string ProfessionalLeaderName { get; set; }
    }
}
