/*
 * A serializable company record built on RegistrationInfoBase, gathering tax, address, bank,
 * contact, registration-state and authorization fields in one object. CompanyAddressFull is
 * computed on each read from three of the address parts. The other members are plain
 * auto-properties. CompanyDraftData nests a CompanyDraftDataInfo, so a company and its draft data
 * travel together.
 */
using QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Company {
    [Serializable()]
    public class CompanyInfo : RegistrationInfoBase {

        public long Id { get; set; }

        public string CorporateTaxNumber { get; set; }

        public string TaxNumberVariablePart { get; set; }

        public string CompanyAddressCountryCode { get; set; }

        public string CompanyAddressZipCode { get; set; }

        public string CompanyAddressCity { get; set; }

        public string CompanyAddressStreet { get; set; }

        /// <summary>
        /// Rebuilt from zip code, city and street on every read, with no setter or backing field.
        /// For example, zip "1234", city "Town" and street "Main St 1" give "1234 Town, Main St 1".
        /// CompanyAddressCountryCode is left out. A null part is concatenated as an empty string,
        /// but the space and ", " separators stay in place.
        /// </summary>
        public string CompanyAddressFull {
            get {
                return CompanyAddressZipCode + " " + CompanyAddressCity + ", " + CompanyAddressStreet;
            }
        }

        /// <summary>
        /// Held apart from the structured address and not used by CompanyAddressFull.
        /// </summary>
        public string PostalAddress { get; set; }

        public string BankName { get; set; }

        public string BankAccountNumber { get; set; }

        public string AccountingEmail { get; set; }

        public string NavUserName { get; set; }

        public string NavPassword { get; set; }

        public string NavXmlSignatureKey { get; set; }

        public string NavXmlChangeKey { get; set; }

        public string EmailAddress { get; set; }

        public bool IsSmallAmountTaxPayer { get; set; }

        public string EntrepreneurFirstName { get; set; }

        public string EntrepreneurLastName { get; set; }

        public string CompanyName { get; set; }

        public string MotherName { get; set; }

        public string EntrepreneurLicenseNumber { get; set; }

        public string CompanyRegistrationNumber { get; set; }

        public string MentorName { get; set; }

        public string MentorPhone { get; set; }

        public DateTime? RegistrationDate { get; set; }

        public DateTime? RegistrationConfirmedDate { get; set; }

        public DateTime? ContractSignedTime { get; set; }

        public CompanyRegistrationState RegistrationState { get; set; }


        #region for sending SMS

        public string PhoneNumberCountryCode { get; set; }

        public string Phone { get; set; }

        #endregion

        /// <summary>
        /// Only there if is needed.
        /// If RegistrationState != Confirmed -> it's false
        /// if RegistrationState == Confirmed -> client decide
        /// </summary>
        public bool Active { get; set; }

        public CompanyDraftDataInfo CompanyDraftData { get; set; }

        /// <summary>
        /// If yes, PhoneNumber and EmailAddress are filled directly under CompanyInfo.
        /// </summary>
        public bool IsEntrepreneur { get; set; }


        public string AuthorizationNumber { get; set; }

        /// <summary>
        /// Both validity bounds are nullable, so either end of the range can be left open.
        /// </summary>
        public DateTime? AuthorizationNumberValidFrom { get; set; }

        public DateTime? AuthorizationNumberValidTo { get; set; }
    }
}
