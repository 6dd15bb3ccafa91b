/*
 * Abstract base for the business form in a registration, shared by EnterpriseInfo and
 * EntrepreneurInfo: headquarters and postal address, bank data, accountant e-mail, the Nav user
 * name, password and keys, and an authorization number with validity window.
 */
using System;
using System.Runtime.Serialization;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
    /// <summary>
    /// KnownType lets DataContractSerializer accept these two subclasses where the base type is
    /// declared.
    /// </summary>
    [Serializable]
    [KnownType(typeof(EnterpriseInfo))]
    [KnownType(typeof(EntrepreneurInfo))]
    public abstract class BusinessFormInfoBase : RegistrationInfoBase
    {
        /// <summary>
        /// Read-only and computed from the runtime type; for an EntrepreneurInfo instance it yields
        /// the full name ending in DriverRegistration.EntrepreneurInfo.
        /// </summary>
        public string ClassName
        {
            get { return GetType().FullName; }
        }

        /// <summary>
        /// Read-only; the full name of the assembly that defines the runtime type.
        /// </summary>
        public string AssemblyName
        {
            get { return GetType().Assembly.FullName; }
        }

        public string HeadquartersAddressCountryCode { get; set; }
        public string HeadquartersAddressZipCode { get; set; }
        public string HeadquartersAddressCity { get; set; }
        public string HeadquartersAddressStreet { get; set; }
        public string PostalAddress { get; set; }
        public string BankName { get; set; }
        public string BankAccountNumber { get; set; }
        public string AccountantEmailAddress { get; set; }
        public string NavUserName { get; set; }
        public string NavPassword { get; set; }
        public string NavXmlSignatureKey { get; set; }
        public string NavXmlChangeKey { get; set; }
        public string AuthorizationNumber { get; set; }
        public DateTime? AuthorizationNumberValidFrom { get; set; }
        public DateTime? AuthorizationNumberValidTo { get; set; }
    }
}
