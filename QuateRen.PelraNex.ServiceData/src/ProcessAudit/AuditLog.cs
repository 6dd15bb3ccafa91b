/*
 * One audit entry: optional ride, driver and customer ids and action time, free-text details and
 * version info, a position and the action kind. Latitude and Longitude are not nullable, so they
 * read 0 when unset.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.ProcessAudit
{
    public class AuditLog
    {
        public long? RideId { get; set; }

        public long? DriverId { get; set; }

        public long? CustomerId { get; set; }

        public DateTime? ActionTime { get; set; }

        public string Details { get; set; }

        public string VersionInfo { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public ProcessAuditActionEnum ActionEnum { get; set; }
    }
}
