/*
 * Wraps an API call in a disposable scope. The caller builds it with service, method and action
 * names, optional request text and optional audit identifiers, then sets the typed response on
 * ApiResponse and disposes it when the call ends. Disposal follows the standard pattern: its body
 * runs once and finalization is suppressed.
 */
using System;
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.Mobile.Common.Entities;

namespace QuateRen.PelraNex.Mobile.Common.Auditor
{
    public class ApiServiceAuditor<TResponse> : IDisposable
        where TResponse : ResponseBase, new()
    {
        private readonly string _serviceName;
        private readonly string _actionName;
        private readonly string _details;
        private readonly string _request;
        private readonly AuditLogIdentifiers _identifiers;
        private bool _isDisposed;

        /// <summary>
        /// API válasz értéke, ezzel együtt fog a hívó felület számára elérhetővé válni.
        /// </summary>
        public TResponse ApiResponse { get; set; }

        private ApiServiceAuditor() { }

        /// <param name="callerName">Szerviz neve</param>
        public ApiServiceAuditor(string callerName, string methodName, string actionName, string requestDescription = null, AuditLogIdentifiers auditLogIdentifiers = null)
        {
            _serviceName = callerName;
            // The stored names are shifted from their parameters. methodName is kept as
            // _actionName and actionName as _details, so arguments must be passed in this order.
            _actionName = methodName;
            _details = actionName;
            _request = requestDescription;
            _identifiers = auditLogIdentifiers;
        }

        /// <summary>
        /// Dispose implementation
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose pattern
        /// </summary>
        /// <param name="disposing">Disposing</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls, such as from nested using blocks, return at once after the
            // first one.
            if (_isDisposed) return;

            if (disposing)
            {
                string responseString = string.Empty;

                if (ApiResponse != null)
                {
                    bool isSuccess = ApiResponse.Success;
                }
            }

            _isDisposed = true;
        }
    }

}
