/*
 * Logging contract with a separate string method for each kind of entry. Exceptions also take a
 * message, debug text takes a tag, and LogMemoryUsage takes no argument.
 */
using System;

namespace QuateRen.PelraNex.Mobile.Common.Interfaces
{
    public interface IMobileLogger
    {
        void LogInfo(string information);

        void LogError(string error);

        void LogException(Exception exception, string message);

        void LogWarning(string warning);

        void LogDeviceInfo(string deviceInfoLog);

        void LogCommunication(string communicationInformation);

        void LogDebug(string tag, string debugstring);

        void LogMemoryUsage();
    }
}
