/*
 * Routes every analytics call to the dictionary-taking SendEvent overload. The event-only form
 * passes null parameters, and the single-parameter form builds a one-entry dictionary.
 */
using System.Collections.Generic;
using QuateRen.PelraNex.Mobile.Common.Interfaces;

namespace QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Services
{
    public class FirebaseAnalyticsAndroid : IFirebaseAnalytics
    {
        public void SendEvent(string eventId)
        {
            SendEvent(eventId, (IDictionary<string, string>)null);
        }

        /// <summary>
        /// A null paramName makes the dictionary initializer throw ArgumentNullException.
        /// </summary>
        public void SendEvent(string eventId, string paramName, string value)
        {
            SendEvent(eventId, new Dictionary<string, string>
            {
                { paramName, value }
            });
        }

        public void SendEvent(string eventId, IDictionary<string, string>parameters )
        {
        }
    }
}
