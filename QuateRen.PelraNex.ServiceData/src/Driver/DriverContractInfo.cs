/*
 * A serializable record of a stored contract file, with its id, display name, path, creation time
 * and MIME type, linked to a company through CompanyId.
 */
using QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    [Serializable]
    public class DriverContractInfo : RegistrationInfoBase
    {
        public long Id { get; set; }
        public string DisplayName { get; set; }
        public string Path { get; set; }
        public DateTime Created { get; set; }
        public string MimeType { get; set; }

        public long CompanyId { get; set; }
    }
}
