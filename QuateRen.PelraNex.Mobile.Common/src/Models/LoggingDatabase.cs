/*
 * Stores app log lines in a local SQLite table, stamping each with the current build code, and
 * serves unsynced logs oldest first. Writes and deletes start SQLite tasks without awaiting them,
 * while the Get methods block until their query returns.
 */
using System;
using System.Linq;
using static QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;
using QuateRen.PelraNex.Mobile.Common.Entities.LocalDatabase;
using SQLite;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Managers;

namespace QuateRen.PelraNex.Mobile.Common.Models
{
    /// <summary>
    /// The log record database.
    /// </summary>
    public class LoggingDatabase
    {
        private readonly SQLiteAsyncConnection _database;
        private readonly IAppVersionTrackingManager _appVersionTrackingManager;

        public LoggingDatabase(string dbPath)
        {
            _database = new SQLiteAsyncConnection(dbPath, true);
            // Each saved record takes its version from this manager's CurrentVersionCode.
            _appVersionTrackingManager = Resolver.Resolve<IAppVersionTrackingManager>();
        }
        /// <summary>
        /// Creates the necessary tables for the database.
        /// </summary>
        public void Initalize()
        {
            _database.CreateTableAsync<LogRecord>().Wait();
        }

        /// <summary>
        /// Saves the log.
        /// </summary>
        public void SaveLog(LogType type, string message)
        {
            SaveLog(type, message, DateTime.Now);
        }

        public void SaveLog(LogType type, string message, DateTime timeStamp)
        {
            // The insert task is not awaited, so this returns before the row is written and insert
            // errors do not reach the caller.
            _database.InsertAsync(new LogRecord(timeStamp, (int) type, message, _appVersionTrackingManager.CurrentVersionCode));
        }

        /// <summary>
        /// Deletes the logs.
        /// </summary>
        public void DeleteLogs(LogRecord[] logsSynced)
        {
            if (logsSynced == null || logsSynced.Length == 0)
            {
                return;
            }

            foreach (var log in logsSynced)
            {
                _database.DeleteAsync(log);
            }
        }

        public LogRecord[] GetLogsSynchronously(int resultCount, DateTime from, DateTime to)
        {
            // Returns only records with no SyncedWithServer value whose TimeStamp is after from
            // and at most to, oldest first, up to resultCount. .Result blocks the calling thread.
            return _database.Table<LogRecord>().Where(z => z.SyncedWithServer == null && z.TimeStamp <= to && z.TimeStamp > from).OrderBy(z => z.TimeStamp).Take(resultCount).ToArrayAsync().Result;
        }

        public LogRecord[] GetLogsSynchronously(int resultCount)
        {
            return _database.Table<LogRecord>().Where(z => z.SyncedWithServer == null).OrderBy(z => z.TimeStamp).Take(resultCount).ToArrayAsync().Result;
        }

        public void DeleteLogsOlderThan(DateTime to)
        {
            // Removes records strictly older than to; the returned task is not awaited.
            _database.Table<LogRecord>().Where(z=> z.TimeStamp<to).DeleteAsync();
        }
    }
}
