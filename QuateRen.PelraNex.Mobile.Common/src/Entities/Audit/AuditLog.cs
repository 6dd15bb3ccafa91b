/*
 * Plain audit entry recording which ride, driver and customer it concerns, when and where it
 * happened, the action, details and version info. The ids and time are nullable, while coordinates
 * default to zero.
 */
using QuateRen.PelraNex.ServiceData.DTOs.ProcessAudit;
using System;

namespace QuateRen.PelraNex.Mobile.Common.Entities.Audit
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
