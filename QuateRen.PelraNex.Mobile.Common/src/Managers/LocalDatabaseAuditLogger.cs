/*
 * Saves audit records to the local audit log database. The constructor resolves its collaborators
 * once. Log then gathers the current identifiers, the cached coordinates, the logged-in user id
 * and the version string from GetVersionInfo, and saves them as one record. The LogAudit overloads
 * have empty bodies, so only Log writes anything. Failures inside Log are caught and written to
 * the mobile logger instead of reaching the caller.
 */
using QuateRen.PelraNex.Mobile.Common.Cache;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Entities.LocalDatabase;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Providers;
using QuateRen.PelraNex.ServiceData.DTOs.ProcessAudit;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

namespace QuateRen.PelraNex.Mobile.Common.Managers
{
    /// <summary>
    /// Saves the audit logs to the local database.
    /// </summary>
    public class LocalDatabaseAuditLogger : IAuditLogger
    {
        private const string APICommunicationActionKey = "APICall";

        /// <summary>
        /// Supplies the last latitude and longitude stored in the preference cache; these are read
        /// on each Log call, so a record carries whatever coordinates were stored most recently,
        /// not a fresh fix.
        /// </summary>
        private readonly PreferenceCacheBase _preferences;
        private readonly IPlatformSpecificFunctions _platformSpecificFunctions;
        private readonly ILoginInfoProvider _loginInfoProvider;
        private readonly IAuditLogIdentifierProvider _auditLogIdentifierProvider;
        private readonly IAppVersionTrackingManager _appVersionTrackingManager;

        /// <summary>
        /// Collaborators are looked up here once, not per log call, so the IOC resolver and
        /// DependencyService must already be able to supply them when this logger is created.
        /// </summary>
        public LocalDatabaseAuditLogger()
        {
            _preferences = IOC.Resolver.Resolve<PreferenceCacheBase>();
            _platformSpecificFunctions = DependencyService.Get<IPlatformSpecificFunctions>();
            _loginInfoProvider = IOC.Resolver.Resolve<ILoginInfoProvider>();
            _auditLogIdentifierProvider = IOC.Resolver.Resolve<IAuditLogIdentifierProvider>();
            _appVersionTrackingManager = IOC.Resolver.Resolve<IAppVersionTrackingManager>();
        }

        /// <inheritdoc />
        public async void Log(ProcessAuditActionEnum action, string comment)
        {
            // The try also wraps the awaited save. Because Log returns void, callers cannot await
            // it or see its exceptions; any failure is visible only in the mobile log.
            try
            {
                // Identifiers are fetched per call, so the customer, driver and ride ids reflect
                // the state at the moment the entry is logged.
                var identifiers = _auditLogIdentifierProvider.GetIndentifiers();

                // ActionTime is the device's local time from DateTime.Now, not UTC.
                await AuditLogDatabaseManager.AuditLogDatabase.SaveAuditLogRecordAsync(new AuditLogRecordLite
                {
                    ActionEnum = action,
                    ActionTime = DateTime.Now,
                    CustomerId = identifiers.CustomerId,
                    DriverId = identifiers.DriverId,
                    RideId = identifiers.RideId,
                    Latitude = _preferences.LastKnownLocationLatitude,
                    Longitude = _preferences.LastKnownLocationLongitude,
                    Details = comment,
                    VersionInfo = GetVersionInfo(),
                    LoggingUserId = _loginInfoProvider.LoggedInUserId
                });
            }
            catch (Exception exc)
            {
                MobileLogger.Instance.LogException(exc, "LocalDatabaseAuditLogger at Log: Exception occured.");
            }
        }

        /// <summary>
        /// Recomputed for every record and queries the platform functions each time.
        /// </summary>
        private string GetVersionInfo()
        {
            // Joins five key=value pairs with ", " into one string in the order DeviceId, OS,
            // Manufacturer, Model, ClientVersion.
            return $"DeviceId={_platformSpecificFunctions.GetDeviceUniqueIdentifier()}, " +
                $"OS={_platformSpecificFunctions.GetOSVersion()}, " +
                $"Manufacturer={DeviceInfo.Manufacturer}, " +
                $"Model={DeviceInfo.Model}, " +
                $"ClientVersion={_appVersionTrackingManager.CurrentVersionCode}";
        }

        /// <inheritdoc />
        public void LogAudit(CommonMobileEnumValues.AuditGeneralActionType commonActionType, string location, string? comment, AuditLogIdentifiers? identifiers = null)
        {
            // do not log this message by "_auditLogService.Log(commonActionType, location);" because it leads to infinite loop
            // use only Log(ProcessAuditActionEnum action, string comment)
        }

        /// <inheritdoc />
        public void LogAudit(string action, string location, string comment, AuditLogIdentifiers identifiers = null)
        {
            // do not log this message by "_auditLogService.Log(commonActionType, location);" because it leads to infinite loop
            // use only Log(ProcessAuditActionEnum action, string comment)
        }

        /// <inheritdoc />
        public void LogAudit(CommonMobileEnumValues.AuditGeneralActionType commonActionType, string className, string action, string? details, string? request = null, string? response = null, AuditLogIdentifiers? identifiers = null)
        {
            // do not log this message by "_auditLogService.Log(commonActionType, location);" because it leads to infinite loop
            // use only Log(ProcessAuditActionEnum action, string comment)
        }
    }
}
