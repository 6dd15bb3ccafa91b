/*
 * Writes each log category to the local logging database through LocalDatabaseManager, tagging
 * every message with the calling thread's managed id. Every save is wrapped so that a failing
 * database never raises into the caller. LogException first records the exception time through
 * MobileLogger, and LogMemoryUsage resolves a memory-info manager and routes the result through
 * LogInfo.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Managers;
using System;
using System.Threading;

namespace QuateRen.PelraNex.Mobile.Common.Logging
{
    public class LocalDatabaseLogger : IMobileLogger
    {
        public void LogCommunication(string communicationInformation)
        {
            try
            {
                // Exceptions are swallowed so that a failing database write can never break the
                // code that asked to log.
                LocalDatabaseManager.LoggingDatabase.SaveLog(CommonMobileEnumValues.LogType.Communication, $"[THREAD_ID:{Thread.CurrentThread.ManagedThreadId}]{communicationInformation}");
            }
            catch (Exception) { }
        }

        public void LogDebug(string tag, string debugstring)
        {
            try
            {
                // Format trace: tag "Sync", message "start", on thread 5 gives
                // "[Sync][THREAD_ID:5]: start".
                LocalDatabaseManager.LoggingDatabase.SaveLog(CommonMobileEnumValues.LogType.Debug, $"[{tag}][THREAD_ID:{Thread.CurrentThread.ManagedThreadId}]: {debugstring}");
            }
            catch (Exception) { }            
        }

        public void LogDeviceInfo(string deviceInfoLog)
        {
            try
            {
                LocalDatabaseManager.LoggingDatabase.SaveLog(CommonMobileEnumValues.LogType.DeviceInfo, $"[THREAD_ID:{Thread.CurrentThread.ManagedThreadId}]{deviceInfoLog}");
            }
            catch (Exception) { }            
        }

        public void LogError(string error)
        {
            try
            {
                LocalDatabaseManager.LoggingDatabase.SaveLog(CommonMobileEnumValues.LogType.Error, $"[THREAD_ID:{Thread.CurrentThread.ManagedThreadId}]{error}");
            }
            catch (Exception) { }
        }

        public void LogException(Exception exception, string message)
        {
			// Called before and outside the try, so it runs even when the database save below
			// throws.
			MobileLogger.SetLastExceptionDateTime();

			try
            {
                LocalDatabaseManager.LoggingDatabase.SaveLog(CommonMobileEnumValues.LogType.Exception, $"[THREAD_ID:{Thread.CurrentThread.ManagedThreadId}][{message}]: {exception}");
            }
            catch (Exception) { }
        }

        public void LogInfo(string information)
        {
            try
            {
                LocalDatabaseManager.LoggingDatabase.SaveLog(CommonMobileEnumValues.LogType.Info, $"[THREAD_ID:{Thread.CurrentThread.ManagedThreadId}]{information}");
            }
            catch (Exception) { }
        }

        public void LogWarning(string warning)
        {
            try
            {
                LocalDatabaseManager.LoggingDatabase.SaveLog(CommonMobileEnumValues.LogType.Warning, $"[THREAD_ID:{Thread.CurrentThread.ManagedThreadId}]{warning}");
            }
            catch (Exception) { }
        }

		public void LogMemoryUsage()
		{
			MemoryInfo memoryInfo = null!;
			try
			{
				// The null-conditional call gives null when no IMemoryInfoManager is registered,
				// instead of throwing.
				memoryInfo = Resolver.Resolve<IMemoryInfoManager>()?.GetMemoryInfo()!;

				// The cast to object gives both operands of ?? a common type; a null result is
				// logged as "MemoryUsage=unknown", otherwise the MemoryInfo's string form is used.
				LogInfo($"MemoryUsage={memoryInfo ?? (object)"unknown"}");
			}
			catch (Exception ex)
			{
				// A failure while getting memory info is written as an exception entry through
				// this same logger.
				LogException(ex, $"LocalDatabaseLogger at LogMemoryUsage: Exception uccured during memory info retrieval.");
			}
		}
	}
}
