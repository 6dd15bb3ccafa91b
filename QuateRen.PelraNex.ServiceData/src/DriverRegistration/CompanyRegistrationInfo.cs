/*
 * Summarises a company's registration: state and date, id and name, entrepreneur first and last
 * name, e-mail, tax id, whether it is an entrepreneur and whether a draft exists.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Company;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
    public class CompanyRegistrationInfo
    {
        public CompanyRegistrationState CompanyRegistrationState { get; set; }

        public DateTime? CompanyRegistrationDate { get; set; }

        public long CompanyId { get; set; }

        public string CompanyName { get; set; }

        public string EntrepreneurFirstName { get; set; }

        public string EntrepreneurLastName { get; set; }

        public bool IsEntrepreneur { get; set; }

        public string Email { get; set; }

        public string TaxId { get; set; }

        public bool HasDraft { get; set; }
    }
}
