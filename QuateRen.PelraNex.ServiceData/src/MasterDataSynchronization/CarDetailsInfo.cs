/*
 * Data contract that describes one car: plate number, manufacturer, car type, an optional build
 * year, a registration book number with an optional expiry, the fuel type, the first registration
 * date and an environment protection class kept as text.
 */
using System;
using System.Runtime.Serialization;


namespace QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization
{
    [DataContract]
    public class CarDetailsInfo
    {
        public CarDetailsInfo()
        {
        }
        [DataMember]
        public string PlateNumber
        {
            get;
            set;
        }
        [DataMember]
        public string Manufacturer
        {
            get;
            set;
        }
        [DataMember]
        public string CarType
        {
            get;
            set;
        }
        /// <summary>
        /// The year is a nullable int, so an unknown year stays null instead of reading as 0.
        /// </summary>
        [DataMember]
        public int? YearOfManufacture
        {
            get;
            set;
        }
        [DataMember]
        public string CarRegistrationBookNumber
        {
            get;
            set;
        }
        [DataMember]
        public DateTime? CarRegistrationBookNumberExpiration
        {
            get;
            set;
        }
        [DataMember]
        public FuelType FuelType
        {
            get;
            set;
        }
        /// <summary>
        /// Unlike the expiry date above, this date is not nullable, so an unset value is serialized
        /// as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime CarFirstRegistrationDate
        {
            get;
            set;
        }
        /// <summary>
        /// The protection class is free text rather than an enum, so no set of allowed values is
        /// enforced here.
        /// </summary>
        [DataMember]
        public string CarEnvironmentProtectionClass
        {
            get;
            set;
        }
    }
}
