/*
 * Request carrying an array of AuditLog entries to insert in one call.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.ProcessAudit
{
    public class InsertAuditRequest : RequestBase
    {
        public AuditLog[] Logs { get; set; }
    }
}
