/*
 * Holds a car's registration details: plate, make, type, year, fuel, first registration date,
 * environmental rating and registration book number with expiry.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
    [Serializable]
    public class CarDetailsInfo : RegistrationInfoBase
    {
        public string PlateNumber { get; set; }
        public string Manufacturer { get; set; }
        public string CarType { get; set; }
        public int? YearOfManufacture { get; set; }
        /// <summary>
        /// The property shares its name with its enum type and is nullable, like most value fields
        /// here.
        /// </summary>
        public FuelType? FuelType { get; set; }
        public DateTime? DateOfFirstRegistration { get; set; }
        public string EnvironmentProtectionRating { get; set; }
        public string CarRegistrationBookNumber { get; set; }
        public DateTime? CarRegistrationBookNumberExpiration { get; set; }
    }
}
