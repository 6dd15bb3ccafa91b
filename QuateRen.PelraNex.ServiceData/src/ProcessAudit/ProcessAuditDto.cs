/*
 * Audit record for a process step: optional ride, driver and customer ids, and request, response,
 * action, location and details as plain strings. It also holds the action time and a separate
 * sender process time, both nullable.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.ProcessAudit
{
    public class ProcessAuditDto
    {
        public long? RideId { get; set; }

        public long? DriverId { get; set; }

        public long? CustomerId { get; set; }

        public DateTime? ActionTime { get; set; }

        public string Request { get; set; }

        public string Response { get; set; }

        public string Action { get; set; }

        public string Location { get; set; }

        public string Details { get; set; }

        public DateTime? SenderProcessTime { get; set; }
    }
}
