/*
 * Links a driver to an ability, with a free-text assignment type and a long-term flag; marked
 * Serializable.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
    [Serializable]
    public class AssignedAbilityInfo
    {
        public long DriverId { get; set; }
        public long AbilityId { get; set; }
        public string AssignmentType { get; set; }
        public bool IsLongTermAssignment { get; set; }
    }
}
