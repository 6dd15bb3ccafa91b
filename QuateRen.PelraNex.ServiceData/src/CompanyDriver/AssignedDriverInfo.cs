/*
 * One driver assigned to a company: id, name, email, contract state, the time that state last
 * changed, and Urh.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.CompanyDriver {
    public class AssignedDriverInfo {
        public long DriverId { get; set; }

        public string FullName { get; set; }

        public string EmailAddress { get; set; }

        public DriverContractState ContractState { get; set; }

        public DateTime ContractStateChangedTime { get; set; }

        public string Urh { get; set; }
    }
}
