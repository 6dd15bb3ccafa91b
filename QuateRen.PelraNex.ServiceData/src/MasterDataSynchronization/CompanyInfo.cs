/*
 * Data contract that carries one company's master data for synchronization: tax and registration
 * numbers, bank and contact data, entrepreneur and mentor names, a single-line and a split postal
 * address, four Nav credential strings, ids on both sides, a state, and an authorization number
 * with its validity span.
 */
using System;
using System.Runtime.Serialization;


namespace QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization
{
    [DataContract]
    public class CompanyInfo
    {
        public CompanyInfo()
        {
        }

        /// <summary>
        /// CorporateTaxNumber and TaxNumberVariablePart are kept as separate strings, and nothing
        /// in this class joins or validates them.
        /// </summary>
        [DataMember]
        public string CorporateTaxNumber
        {
            get;
            set;
        }
        [DataMember]
        public string TaxNumberVariablePart
        {
            get;
            set;
        }
        /// <summary>
        /// This single-line address sits beside the split AddressCountryCode, AddressZipCode,
        /// AddressCity and AddressStreet fields, and nothing here keeps the two forms consistent.
        /// </summary>
        [DataMember]
        public string PostalAddress
        {
            get;
            set;
        }
        [DataMember]
        public string BankName
        {
            get;
            set;
        }
        [DataMember]
        public string BankAccountNumber
        {
            get;
            set;
        }
        [DataMember]
        public string AccountingEmail
        {
            get;
            set;
        }
        /// <summary>
        /// The bool flags on this class default to false, so a flag the sender leaves unset arrives
        /// as false, not as missing.
        /// </summary>
        [DataMember]
        public bool IsSmallAmountTaxPayer
        {
            get;
            set;
        }
        [DataMember]
        public string EntrepreneurFirstName
        {
            get;
            set;
        }
        [DataMember]
        public string EntrepreneurLastName
        {
            get;
            set;
        }
        [DataMember]
        public string CompanyName
        {
            get;
            set;
        }
        [DataMember]
        public string MotherName
        {
            get;
            set;
        }
        [DataMember]
        public string EntrepreneurLicenseNumber
        {
            get;
            set;
        }
        [DataMember]
        public string CompanyRegistrationNumber
        {
            get;
            set;
        }
        [DataMember]
        public DateTime? CompanyRegistrationDate
        {
            get;
            set;
        }
        [DataMember]
        public string MentorName
        {
            get;
            set;
        }
        [DataMember]
        public string MentorPhone
        {
            get;
            set;
        }
        /// <summary>
        /// AccountingEmail and this EmailAddress are independent strings, and neither is copied
        /// into the other.
        /// </summary>
        [DataMember]
        public string EmailAddress
        {
            get;
            set;
        }
        [DataMember]
        public string PhoneNumber
        {
            get;
            set;
        }
        /// <summary>
        /// The country code is kept apart from PhoneNumber, in the same way as in
        /// BasicRegistrationDetailsInfo.
        /// </summary>
        [DataMember]
        public string PhoneNumberCountryCode
        {
            get;
            set;
        }
        /// <summary>
        /// These four strings match NavConnectionData property for property by name: user name,
        /// password, signature key and change key.
        /// </summary>
        [DataMember]
        public string NavUserName
        {
            get;
            set;
        }
        [DataMember]
        public string NavPassword
        {
            get;
            set;
        }
        [DataMember]
        public string NavXmlSignatureKey
        {
            get;
            set;
        }
        [DataMember]
        public string NavXmlChangeKey
        {
            get;
            set;
        }
        [DataMember]
        public string AddressCountryCode
        {
            get;
            set;
        }
        [DataMember]
        public string AddressZipCode
        {
            get;
            set;
        }
        [DataMember]
        public string AddressCity
        {
            get;
            set;
        }
        [DataMember]
        public string AddressStreet
        {
            get;
            set;
        }
        /// <summary>
        /// This id is a nullable long, so a company can be sent without an id on this side, next to
        /// ForeignSystemId, which is a string.
        /// </summary>
        [DataMember]
        public long? DigiTaxiCompanyId
        {
            get;
            set;
        }
        [DataMember]
        public string ForeignSystemId
        {
            get;
            set;
        }
        /// <summary>
        /// This date is nullable, so a company with no signed contract time is sent with null.
        /// </summary>
        [DataMember]
        public DateTime? ContractSignedTime
        {
            get;
            set;
        }
        [DataMember]
        public bool IsEntrepreneur
        {
            get;
            set;
        }
        /// <summary>
        /// This is the only property without DataMember, so DataContractSerializer neither writes
        /// nor reads it, and its value does not cross the wire.
        /// </summary>
        public DateTime? ModificationTime
        {
            get;
            set;
        }

        /// <summary>
        /// CompanyState is an enum, so an unset value holds the member whose value is zero.
        /// </summary>
        [DataMember]
        public CompanyState CompanyState { get; set; }

        /// <summary>
        /// Companies must have an NKH number in order to provide passenger transport services.
        /// </summary>
        [DataMember]
        public string AuthorizationNumber { get; set; }

        /// <summary>
        /// Both ends of the authorization validity span are nullable, and nothing here checks that
        /// ValidFrom comes before ValidTo.
        /// </summary>
        [DataMember]
        public DateTime? AuthorizationNumberValidTo { get; set; }

        [DataMember]
        public DateTime? AuthorizationNumberValidFrom { get; set; }
    }
}
