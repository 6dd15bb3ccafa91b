/*
 * A serializable record for one company contract document: id, display name, storage path,
 * creation time and MIME type, added to the RegistrationInfoBase members.
 */
using QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Company {
    [Serializable()]
    public class CompanyContractInfo : RegistrationInfoBase {
        public long Id { get; set; }

        public string DisplayName { get; set; }

        public string Path { get; set; }

        public DateTime Created { get; set; }

        public string MimeType { get; set; }
    }
}
