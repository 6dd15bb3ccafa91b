/*
 * Holds a driver's personal registration data: mother's name, birth place and date, permanent
 * address and private bank account.
 */
using System;
using System.Runtime.Serialization;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
    [Serializable]
    public class PersonalDetailsInfo : RegistrationInfoBase
    {
        /// <summary>
        /// OptionalField lets serialized data lacking this field still deserialize; Obsolete flags
        /// each compiled use of the property with a warning.
        /// </summary>
        [OptionalField]
        private string _taxiLicenseNumber;
        [Obsolete("Ez a mező a DriverServiceArea-hoz tartozik már")]
        public string TaxiLicenseNumber { get { return _taxiLicenseNumber; } set { _taxiLicenseNumber = value; } }
        public string MotherName { get; set; }
        public string BirthPlace { get; set; }
        public DateTime? BirthDate { get; set; }
        public string PermanentAddress { get; set; }
        public string PrivateBankAccount { get; set; }
    }
}
