/*
 * A typed wrapper over MAUI Preferences in which each property reads and writes the key equal to
 * its own name, returning a default while that key is absent. Nothing is held in fields, so every
 * get and set goes straight to the platform preference store and survives app restarts. IsContains
 * tests key presence with the same naming rule, and LogPreferences writes a selection of the
 * current values to the device log.
 */
using Microsoft.Maui.Storage;
using System;
using System.Linq.Expressions;

namespace QuateRen.PelraNex.Mobile.Common.Cache
{
    public class PreferenceCacheBase
    {
        /// <summary>
        /// Takes a lambda such as c =&gt; c.UserName and checks the key "UserName". The lambda body
        /// must be a plain member access, otherwise the cast throws InvalidCastException.
        /// </summary>
        public bool IsContains<T>(Expression<Func<PreferenceCacheBase, T>> member)
        {
            return Preferences.ContainsKey(((MemberExpression)member.Body).Member.Name);
        }

        public string OverridenDistributorServerUrl => Preferences.Get(nameof(OverridenDistributorServerUrl), null);
        /// <summary>
        /// Passing the fixed default server address stores null instead, so
        /// OverridenDistributorServerUrl reads back null and no override is kept. Any other value,
        /// including null, is stored as given.
        /// </summary>
        public void SetOverridenDistributorServerUrl(string urlToSet)
        {
            string newVal =
                urlToSet == "https://services.distribution.example:8080"
                ?
                null
                :
                urlToSet;
            Preferences.Set(nameof(OverridenDistributorServerUrl), newVal);
        }

        public string LastDistributedAPIServer
        {
            get => Preferences.Get(nameof(LastDistributedAPIServer), null);
            set => Preferences.Set(nameof(LastDistributedAPIServer), value);
        }

        public string LastSignalRServer
        {
            get => Preferences.Get(nameof(LastSignalRServer), null);
            set => Preferences.Set(nameof(LastSignalRServer), value);
        }

        public string CultureName
        {
            // Returns "hu-HU" until a culture has been stored.
            get => Preferences.Get(nameof(CultureName), "hu-HU");
            set => Preferences.Set(nameof(CultureName), value);
        }

        public string CurrentBearerToken
        {
            get => Preferences.Get(nameof(CurrentBearerToken), null);
            set => Preferences.Set(nameof(CurrentBearerToken), value);
        }

        public string CurrentBearerRefreshToken
        {
            get => Preferences.Get(nameof(CurrentBearerRefreshToken), null);
            set => Preferences.Set(nameof(CurrentBearerRefreshToken), value);
        }

        public double LastKnownLocationLatitude
        {
            // Latitude, longitude and bearing each read 0 when never stored, so the getter alone
            // cannot tell 0 from an unknown position.
            get => Preferences.Get(nameof(LastKnownLocationLatitude), 0d);
            set => Preferences.Set(nameof(LastKnownLocationLatitude), value);
        }
        public double LastKnownLocationLongitude
        {
            get => Preferences.Get(nameof(LastKnownLocationLongitude), 0d);
            set => Preferences.Set(nameof(LastKnownLocationLongitude), value);
        }

        public double LastKnownLocationBearing
        {
            get => Preferences.Get(nameof(LastKnownLocationBearing), 0d);
            set => Preferences.Set(nameof(LastKnownLocationBearing), value);
        }

        public string UserName
        {
            get => Preferences.Get(nameof(UserName), null);
            set => Preferences.Set(nameof(UserName), value);
        }
        /// <summary>
        /// Preserve unspecified overload. Unix timestamp conversion format changed from local to UTC in .Net 8. Enforcing utc timestamps could cause discrepancy.
        /// https://learn.microsoft.com/en-us/dotnet/core/compatibility/core-libraries/8.0/datetime-parsing-unspecified
        /// </summary>
        public DateTime LastExceptionDate
        {
            get => Preferences.Get(nameof(LastExceptionDate), new DateTime(1939, 9, 1));
            set => Preferences.Set(nameof(LastExceptionDate), value);
        }

        public int LogCollectionIntervalOnExceptionInMinutes
        {
            // The default is 1440 * 7 = 10080 minutes, i.e. seven days, while no interval is
            // stored.
            get => Preferences.Get(nameof(LogCollectionIntervalOnExceptionInMinutes), 1440 * 7);
            set => Preferences.Set(nameof(LogCollectionIntervalOnExceptionInMinutes), value);
        }

        /// <summary>
        /// This is read-only; the stored value only changes through GenerateNextNotificationId.
        /// </summary>
        public int LastNotificationId
        {
            get => Preferences.Get(nameof(LastNotificationId), 0);
        }

        /// <summary>
        /// Get last and generate next Id for Local Notification preferences
        /// </summary>
        public int GenerateNextNotificationId()
        {
            // With nothing stored yet the read gives 0, so the first call stores and returns 1 and
            // the next call returns 2.
            var nextId = LastNotificationId + 1;
            Preferences.Set(nameof(LastNotificationId), nextId);
            return nextId;
        }

        public virtual void LogPreferences()
        {
            // The bearer token is written as "***" when set and as an empty string otherwise. The
            // refresh token, SignalR server, user name and bearing are not part of this line.
            Logging.MobileLogger.Instance.LogDeviceInfo($"Current values of PreferenceCache members: {nameof(LastDistributedAPIServer)} : '{LastDistributedAPIServer}' ; {nameof(CultureName)} : '{CultureName}' ; {nameof(CurrentBearerToken)} : '{(string.IsNullOrEmpty(CurrentBearerToken) ? string.Empty : "***")}' ; {nameof(LastKnownLocationLatitude)} : '{LastKnownLocationLatitude}' ; {nameof(LastKnownLocationLongitude)} : '{LastKnownLocationLongitude}';");
        }
    }
}
