/*
 * SQLite row that keeps an audit entry locally: AuditLog's fields plus an auto-incremented LocalId
 * and a LoggingUserId. The ids and action time are nullable so rows can leave them out, and the
 * coordinates are plain doubles that stay zero when unset.
 */
using QuateRen.PelraNex.ServiceData.DTOs.ProcessAudit;
using SQLite;
using System;

namespace QuateRen.PelraNex.Mobile.Common.Entities.LocalDatabase
{
    public class AuditLogRecordLite
    {
        [PrimaryKey, AutoIncrement]
        public long LocalId { get; set; }

        public long? LoggingUserId { get; set; }

        public long? RideId { get; set; }

        public long? DriverId { get; set; }

        public long? CustomerId { get; set; }
        
        public DateTime? ActionTime { get; set; }

        public string Details { get; set; }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public ProcessAuditActionEnum ActionEnum { get; set; }
        public string VersionInfo { get; set; }
    }
}
