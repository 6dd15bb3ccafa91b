/*
 * Request that carries, inside the RequestBase envelope, a list of ProcessAuditDto entries
 * describing driver actions.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.ProcessAudit
{
    public class AuditDriverActionRequest : RequestBase
    {
        public List<ProcessAuditDto> ProcessAudit { get; set; }
    }
}
