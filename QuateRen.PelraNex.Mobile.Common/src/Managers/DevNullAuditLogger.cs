using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.ServiceData.DTOs.ProcessAudit;

namespace QuateRen.PelraNex.Mobile.Common.Managers
{
    /// <summary>
    /// Dummy audit logger, which discards all provided arguments.
    /// </summary>
    public class DevNullAuditLogger : IAuditLogger
    {
        /// <inheritdoc />
        public void Log(ProcessAuditActionEnum action, string comment)
        {
        }

        /// <inheritdoc />
        public void LogAudit(CommonMobileEnumValues.AuditGeneralActionType commonActionType, string location, string? comment, AuditLogIdentifiers identifiers = null)
        {
        }

        /// <inheritdoc />
        public void LogAudit(CommonMobileEnumValues.AuditGeneralActionType commonActionType, string className, string action, string details, string? request = null, string? response = null, AuditLogIdentifiers? identifiers = null)
        {
        }

        /// <inheritdoc />
        public void LogAudit(string action, string location, string? comment, AuditLogIdentifiers? identifiers = null)
        {
        }

        /// <inheritdoc />
        public void LogCommunicationAudit(Type apiServiceType, string? request, string? response, string? endpointURL)
        {
        }
    }
}
