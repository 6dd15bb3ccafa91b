/*
 * The enterprise business form: adds tax number, company name and registration number, and the
 * professional leader's name and phone.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
    [Serializable]
    public class EnterpriseInfo : BusinessFormInfoBase
    {
        public string TaxNumber { get; set; }
        public string CompanyName { get; set; }
        public string CompanyRegistrationNumber { get; set; }
        public string ProfessionalLeaderName { get; set; }
        public string ProfessionalLeaderPhone { get; set; }
    }
}
