/*
 * Implements IMobileLogger with empty method bodies, so calling any of its log methods has no
 * effect. LogMemoryUsage still resolves the memory-info manager and builds its message before
 * passing it to the empty LogInfo.
 */
using System;

using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.IOC;

namespace QuateRen.PelraNex.Mobile.Common.Logging
{
    public class SystemDiagnosticLogger : IMobileLogger
    {
        public void LogCommunication(string communicationInformation)
        {
        }

        public void LogDebug(string tag, string debugstring)
        {
        }

        public void LogDeviceInfo(string deviceInfoLog)
        {
        }

        public void LogError(string error)
        {
        }

        public void LogException(Exception exception, string message)
        {
        }

        public void LogInfo(string information)
        {
        }

        public void LogWarning(string warning)
        {
        }

		public void LogMemoryUsage()
		{
			MemoryInfo memoryInfo = null!;
			try
			{
				// The manager is still resolved and queried here, so an exception thrown by that
				// query reaches the catch below, which passes it to the empty LogException.
				memoryInfo = Resolver.Resolve<IMemoryInfoManager>()?.GetMemoryInfo()!;

				LogInfo($"MemoryUsage={memoryInfo ?? (object)"unknown"}");
			}
			catch (Exception ex)
			{
				LogException(ex, $"SystemDiagnosticLogger at LogMemoryUsage: Exception uccured during memory info retrieval.");
			}
		}
	}
}
