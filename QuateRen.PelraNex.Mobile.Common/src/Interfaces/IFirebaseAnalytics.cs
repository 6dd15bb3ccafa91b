/*
 * Sends analytics events by id, with no parameters, with one named parameter, or with a dictionary
 * of string parameters.
 */
using System.Collections.Generic;

namespace QuateRen.PelraNex.Mobile.Common.Interfaces
{
    public interface IFirebaseAnalytics
    {
        void SendEvent(string eventId);

        void SendEvent(string eventId, string paramName, string value);

        void SendEvent(string eventId, IDictionary<string, string> parameters);
    }
}
