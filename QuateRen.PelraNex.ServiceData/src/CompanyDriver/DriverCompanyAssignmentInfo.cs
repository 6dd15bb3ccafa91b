/*
 * A driver's assignment to a company with a validity window. ActiveFrom always holds a value,
 * while the nullable ActiveTill can leave the window open-ended.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.CompanyDriver {

    public class DriverCompanyAssignmentInfo {

        public long DriverId { get; set; }

        public string DriverFullName { get; set; }

        public string DriverEmailAddress { get; set; }

        public string Urh { get; set; }

        public DriverContractState ContractState { get; set; }

        public virtual DateTime ActiveFrom { get; set; }

        public virtual DateTime? ActiveTill { get; set; }
    }
}
