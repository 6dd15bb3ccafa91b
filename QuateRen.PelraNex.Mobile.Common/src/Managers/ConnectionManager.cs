using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Logging;
using Microsoft.Maui.Networking;

namespace QuateRen.PelraNex.Mobile.Common.Managers
{
    /// <summary>
    /// Monitors the connection status of the device.
    /// </summary>
    public class ConnectionManager
    {
        private const string AuditLogName = "Connection watcher";

        /// <summary>
        /// Custom event which is invoked when the internet access is turned off.
        /// </summary>
        public event Action InternetAccessDisabled;

        /// <summary>
        /// Custom event which is invoked when the internet access is enabled.
        /// </summary>
        public event Action InternetAccessEnabled;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionManager"/> class.
        /// </summary>
        public ConnectionManager()
        {
            MobileLogger.Instance.LogDebug(AuditLogName, "ConnectionManager instantiation.");
            // The handler is attached to a static event and never detached, so each instance stays
            // alive and every created instance raises its own events on each change.
            Connectivity.ConnectivityChanged += OnConnectivityChanged;
        }

        /// <summary>
        /// Called when connectivity has been changed. Invokes <see cref="InternetAccessEnabled"/> or <see cref="InternetAccessDisabled"/>.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">ConnectionChanged event arguments.</param>
        private void OnConnectivityChanged(object? sender, ConnectivityChangedEventArgs e)
        {
            // Internet is reported only when access is full and a WiFi or cellular profile is
            // present; any other mix, including Ethernet or Bluetooth alone, is treated as
            // offline.
            if (e.NetworkAccess == NetworkAccess.Internet && (e.ConnectionProfiles.Contains(ConnectionProfile.WiFi) || e.ConnectionProfiles.Contains(ConnectionProfile.Cellular)))
            {
                MobileLogger.Instance.LogInfo($"{nameof(ConnectionManager)} at {nameof(OnConnectivityChanged)}: Internet access available. {e?.ToDebugString()}");
                AuditLogger.Instance.LogAudit("Internet access available", AuditLogName, null);
                // Raised on every change notification that passes the test, so subscribers can get
                // the same event twice in a row.
                InternetAccessEnabled?.Invoke();
            }
            else
            {
                MobileLogger.Instance.LogInfo($"{nameof(ConnectionManager)} at {nameof(OnConnectivityChanged)}: Internet access unavailable. {e?.ToDebugString()}");
                AuditLogger.Instance.LogAudit("Internet access unavailable", AuditLogName, null);
                InternetAccessDisabled?.Invoke();
            }
        }

        /// <summary>
        /// Returns whether the device is connected to the internet or not.
        /// Preferred over <see cref="Microsoft.Maui.Networking.Connectivity.NetworkAccess"/>, since
        /// on several devices the value returned by it might be out of sync with property <see cref="Microsoft.Maui.Networking.Connectivity.ConnectionProfiles"/>.
        /// </summary>
        /// <returns>Returns true, if the device connected to the internet, otherwise false.</returns>
        public bool IsInternet()
        {
            var networkAccess = Connectivity.NetworkAccess;
            var profiles = Connectivity.ConnectionProfiles;

            // Same rule as the change handler, so both agree on what counts as online.
            if (networkAccess == NetworkAccess.Internet)
            {
                if (profiles.Contains(ConnectionProfile.WiFi) || profiles.Contains(ConnectionProfile.Cellular))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
