/*
 * One maintenance job: creator, creation date, job and task names, cron schedule, active flag,
 * last run time, and configuration and response objects.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DataMaintenance
{
    public class DataMaintenanceInfo
    {
        public long Id { get; set; }

        public long CreatedBy { get; set; }

        public DateTime CreationDate { get; set; }
        
        public string JobName { get; set; }

        public string TaskName { get; set; }

        public string Cron { get; set; }

        public bool IsActive { get; set; }

        /// <summary>
        /// Nullable, so null means no run time is recorded.
        /// </summary>
        public DateTime? LastRunTime { get; set; }

        /// <summary>
        /// Held as object; the ConfigurationObjectType and ResponseObjectType strings name what
        /// each holds.
        /// </summary>
        public object ConfigurationObject { get; set; }

        public object ResponseObject { get; set; }

        public string ConfigurationObjectType { get; set; }

        public string ResponseObjectType { get; set; }
    }
}
