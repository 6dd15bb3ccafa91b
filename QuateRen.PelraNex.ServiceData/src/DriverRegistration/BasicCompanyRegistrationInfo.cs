/*
 * Holds a company's basic registration data: tax ids, e-mail, phone with country code and a
 * password pair.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
    [Serializable]
    public class BasicCompanyRegistrationInfo : RegistrationInfoBase
    {
        public long CompanyId { get; set; }
        public string InternationalTaxId { get; set; }
        public string TaxIdVariablePart { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string PhoneNumberCountryCode { get; set; }
        public string Password { get; set; }
        public string ConfirmPassword { get; set; }

        /// <summary>
        /// The chained assignment sets ConfirmPassword to null and then Password to that same null,
        /// so both are cleared in one call.
        /// </summary>
        public void ClearPasswords() => Password = ConfirmPassword = null;
    }
}
