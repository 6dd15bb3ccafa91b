/*
 * Response to an audit driver action call that adds nothing beyond ResponseBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.ProcessAudit
{
    public class AuditDriverActionResponse : ResponseBase {}
}
