/*
 * AuditLog extended with an IP address string.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.ProcessAudit
{
    public class ProcessAuditData : AuditLog
    {
        public string IpAddress { get; set; }
    }
}
