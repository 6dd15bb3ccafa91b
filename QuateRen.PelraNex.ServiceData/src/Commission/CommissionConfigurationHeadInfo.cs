/*
 * One head of a commission configuration: an optional driver ability with its name, a priority, an
 * active flag, and its list of range items, tied back to the parent by CommissionConfigurationId.
 */
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.Commission
{
    public class CommissionConfigurationHeadInfo
    {
        public long Id { get; set; }

        public long? DriverAbilityId { get; set; }

        public string DriverAbilityName { get; set; }

        public int Priority { get; set; }

        public bool IsActive { get; set; }

        public List<CommissionConfigurationItemInfo> ConfigurationItems { get; set; }

        public long CommissionConfigurationId { get; set; }
    }
}
