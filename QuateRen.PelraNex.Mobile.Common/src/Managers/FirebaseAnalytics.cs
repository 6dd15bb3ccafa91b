using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Logging;
using Microsoft.Maui.Controls;

namespace QuateRen.PelraNex.Mobile.Common.Managers
{
    /// <summary>
    /// Sends analytics events through the platform specific implementation.
    /// </summary>
    public sealed class FirebaseAnalytics
    {
        /// <summary>
        /// Resolved lazily and kept for the process; a null result is not cached and is resolved
        /// again on the next send.
        /// </summary>
        private static IFirebaseAnalytics _implementation;

        /// <summary>
        /// Gets the platform specific analytics implementation, resolving it on first use.
        /// </summary>
        private static IFirebaseAnalytics Implementation
        {
            get
            {
                return _implementation ?? (_implementation = DependencyService.Get<IFirebaseAnalytics>());
            }
        }

        /// <summary>
        /// Sends an event without parameters.
        /// </summary>
        /// <param name="eventId">Id of the event.</param>
        public static void SendEvent(string eventId)
        {
            // Sending must never break the caller, so every failure, including a missing
            // implementation, is logged and swallowed.
            try
            {
                Implementation.SendEvent(eventId);
            }
            catch (Exception exc)
            {
                MobileLogger.Instance.LogException(exc, $"{nameof(FirebaseAnalytics)} at {nameof(SendEvent)}: Could not send event with id: {eventId}, exception occured");
            }
        }

        /// <summary>
        /// Sends an event with a single parameter.
        /// </summary>
        /// <param name="eventId">Id of the event.</param>
        /// <param name="paramName">Name of the parameter.</param>
        /// <param name="value">Value of the parameter.</param>
        public static void SendEvent(string eventId, string paramName, string value)
        {
            try
            {
                Implementation.SendEvent(eventId, paramName, value);
            }
            catch (Exception exc)
            {
                MobileLogger.Instance.LogException(exc, $"{nameof(FirebaseAnalytics)} at {nameof(SendEvent)}: Could not send event with id: {eventId}, param name: {paramName}, value: {value} , exception occured");
            }
        }

        /// <summary>
        /// Sends an event with multiple parameters.
        /// </summary>
        /// <param name="eventId">Id of the event.</param>
        /// <param name="parameters">Parameter names and values.</param>
        public static void SendEvent(string eventId, IDictionary<string, string> parameters)
        {
            try
            {
                Implementation.SendEvent(eventId, parameters);
            }
            catch (Exception exc)
            {
                // Logging the parameters can throw itself if the dictionary is null, which would
                // escape this catch.
                MobileLogger.Instance.LogException(exc, $"{nameof(FirebaseAnalytics)} at {nameof(SendEvent)}: Could not send event with id: {eventId}, parameters: {parameters.ToDebugString()}, exception occured");
            }
        }
    }
}
