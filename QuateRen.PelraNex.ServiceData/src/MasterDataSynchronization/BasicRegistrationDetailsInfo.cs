/*
 * Data contract that holds a driver's basic registration data: first and last name, a phone number
 * with its country code kept apart, email, a taxi licence number with an optional expiry, one
 * ability string and three radio-related strings.
 */
using System;
using System.Runtime.Serialization;


namespace QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization
{
    /// <summary>
    /// Every property in this class carries DataMember, so DataContractSerializer writes all of
    /// them.
    /// </summary>
    [DataContract]
    public class BasicRegistrationDetailsInfo
    {
        public BasicRegistrationDetailsInfo()
        {
        }
        [DataMember]
        public string FirstName
        {
            get;
            set;
        }
        [DataMember]
        public string LastName
        {
            get;
            set;
        }
        /// <summary>
        /// The country code is stored apart from Phone, and nothing in this class joins the two or
        /// checks either one.
        /// </summary>
        [DataMember]
        public string PhoneNumberCountryCode
        {
            get;
            set;
        }
        [DataMember]
        public string Phone
        {
            get;
            set;
        }
        [DataMember]
        public string Email
        {
            get;
            set;
        }
        [DataMember]
        public string TaxiLicenseNumber
        {
            get;
            set;
        }
        /// <summary>
        /// The expiry is nullable, so a missing date is sent as null rather than as
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? TaxiLicenseNumberValidTo
        {
            get;
            set;
        }
        /// <summary>
        /// All abilities are carried in one string, and this class does not define its format.
        /// </summary>
        [DataMember]
        public string AbilityString
        {
            get;
            set;
        }
        /// <summary>
        /// The blank line below the attribute does not detach it, so DataMember still applies to
        /// Urh.
        /// </summary>
        [DataMember]

        public string Urh
        {
            get;
            set;
        }

        [DataMember]
        public string UrhRadioType
        {
            get;
            set;
        }

        [DataMember]
        public string UrhRadioSerialNumber
        {
            get;
            set;
        }
    }
}
