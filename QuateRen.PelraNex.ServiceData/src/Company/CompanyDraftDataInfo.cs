/*
 * A serializable, flat record of a company's draft registration data. It links back to its company
 * only through CompanyId and keeps address, contact and registration details as plain strings.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Company {
    [Serializable()]
    public class CompanyDraftDataInfo {
        public long CompanyId { get; set; }

        public string OriginalName { get; set; }

        public long Id { get; set; }

        public DateTime CreationDate { get; set; }

        public string CompanyName { get; set; }

        public string EntrepreneurFirstName { get; set; }

        public string EntrepreneurLastName { get; set; }

        #region Address
        public string AddressCountryCode { get; set; }

        public string AddressZipCode { get; set; }

        public string AddressCity { get; set; }

        public string AddressStreet { get; set; }

        /// <summary>
        /// Stored apart from the structured address fields above and not built from them.
        /// </summary>
        public string PostalAddress { get; set; }
        #endregion

        public string EmailAddress { get; set; }

        public string PhoneNumber { get; set; }

        public string CompanyRegistrationNumber { get; set; }

        /// <summary>
        /// Nullable, so it can stay null when no validation time is recorded, which is a different
        /// state from DateTime.MinValue.
        /// </summary>
        public DateTime? EmailValidationTime { get; set; }
    }
}
