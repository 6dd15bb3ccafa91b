/*
 * Gives global access to one IAuditLogger resolved from the IOC container and forwards every
 * logging call to it.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using static QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.ServiceData.DTOs.ProcessAudit;

namespace QuateRen.PelraNex.Mobile.Common.Managers
{
    public sealed class AuditLogger : IAuditLogger
    {
        public const long EntityIdForLoggedOutUser = 0;

        private static IAuditLogger _instance = null;
        private static readonly object padlock = new object();

        public AuditLogger()
        {

        }

        public static IAuditLogger Instance
        {
            get
            {
                // Resolution happens on first access under the lock, so concurrent first reads
                // resolve only once; later reads return the stored instance.
                lock (padlock)
                {
                    if (_instance == null)
                    {
                        _instance = Resolver.Resolve<IAuditLogger>();
                    }
                    return _instance;
                }
            }
        }

        public void LogAudit(
            AuditGeneralActionType commonActionType,
            string location,
            string comment,
            AuditLogIdentifiers identifiers = null)
        {
            // Forwards to the resolved instance. Until Instance has been read, _instance is null
            // and this and the other forwarding methods do nothing.
            _instance?.LogAudit(commonActionType, location, comment, identifiers);
        }

        public void LogAudit(AuditGeneralActionType commonActionType, string serviceName, string actionName, string details,
            string request = null, string response = null, AuditLogIdentifiers identifiers = null)
        {
            _instance?.LogAudit(commonActionType, serviceName, actionName, details, request, response, identifiers);
        }

        public void LogAudit(string action, string location, string comment, AuditLogIdentifiers identifiers = null)
        {
            _instance?.LogAudit(action, location, comment, identifiers);
        }
        public void Log(ProcessAuditActionEnum action, string comment)
        {
            _instance?.Log(action, comment);
        }
    }
}
