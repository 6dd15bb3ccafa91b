/*
 * Stores audit log records in a local SQLite table and tags each one with the logged-in user.
 * Records are saved with the current user's id and read back oldest first in batches of a
 * configured size. They are deleted only when they belong to the current user or to no user. The
 * constructor resolves the login info provider and throws unless the app type is driver or
 * passenger; Initalize creates the table the other calls use.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using static QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;
using QuateRen.PelraNex.Mobile.Common.Constans;
using QuateRen.PelraNex.Mobile.Common.Entities.LocalDatabase;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Providers;
using SQLite;

namespace QuateRen.PelraNex.Mobile.Common.Models
{
    /// <summary>
    /// The audit log record database.
    /// </summary>
    public class AuditLogDatabase
    {
        private readonly SQLiteAsyncConnection database;

        private readonly ILoginInfoProvider _loginInfoProvider;

        public AuditLogDatabase(string dbPath)
        {
            // The second argument makes sqlite-net store DateTime values as ticks.
            database = new SQLiteAsyncConnection(dbPath, true);
            if (_loginInfoProvider == null)
            {
                _loginInfoProvider = Resolver.Resolve<ILoginInfoProvider>();
            }

            if (_loginInfoProvider == null)
            {
                throw new NullReferenceException($"Resolver cant resolve the following type: {nameof(ILoginInfoProvider)}");
            }

            // Only DriverApp and PassengerApp are accepted; any other type throws
            // NotSupportedException after the connection has already been created.
            if (_loginInfoProvider.GetApplicationType() != ApplicationType.DriverApp &&
                _loginInfoProvider.GetApplicationType() != ApplicationType.PassengerApp)
            {
                throw new NotSupportedException($"Unknown application type {_loginInfoProvider.GetApplicationType()}");
            }
        }

        /// <summary>
        /// Creates the necessary tables for the database.
        /// </summary>
        public void Initalize()
        {
            // Blocks until the table exists; calling it when the table already exists keeps its
            // rows.
            database.CreateTableAsync<AuditLogRecordLite>().Wait();
        }

        public void EraseValues()
        {
            // Dropping and recreating the table removes every record, whatever user it belongs to.
            database.DropTableAsync<AuditLogRecordLite>().Wait();
            database.CreateTableAsync<AuditLogRecordLite>().Wait();
        }

        public Task<int> GetAuditLogRecordsCountAsync()
        {
            return database.Table<AuditLogRecordLite>().CountAsync();
        }

        public async Task<bool> HasLogAfterTimeAsync(DateTime time)
        {
            // Matches only records strictly later than time; a record stamped exactly at time does
            // not count.
            return await database.Table<AuditLogRecordLite>().FirstOrDefaultAsync(al => al.ActionTime > time) != null;
        }

        public Task<AuditLogRecordLite[]> GetFirstNAuditLogRecordsAsync()
        {
            int numberOfRecordsToRetrieve = CommonMobileConstans.AuditLogRecordsCountToSend;

            // Oldest records first, at most AuditLogRecordsCountToSend of them.
            return database.Table<AuditLogRecordLite>().OrderBy(x => x.ActionTime).Skip(0).Take(numberOfRecordsToRetrieve)
                .ToArrayAsync();
        }

        public async Task SaveAuditLogRecordAsync(AuditLogRecordLite auditLogRecordToSave)
        {
            try
            {
                if (auditLogRecordToSave == null)
                {
                    return;
                }

                // Overwrites any user id the caller set, so each saved record carries the user who
                // is logged in at save time.
                auditLogRecordToSave.LoggingUserId = _loginInfoProvider.LoggedInUserId;

                await database.InsertAsync(auditLogRecordToSave);
            }
            catch (Exception ex)
            {
                // Insert failures are logged and not rethrown, so callers cannot tell whether the
                // record was stored.
                MobileLogger.Instance.LogException(ex,
                    $"{nameof(AuditLogDatabase)} at {nameof(SaveAuditLogRecordAsync)}: Exception occured.");
            }
        }

        /// <summary>
        /// Deletes the audit log record unless it belongs to another user.
        /// </summary>
        public async Task DeleteAuditLogRecordAsync(AuditLogRecordLite auditLogRecordToDelete)
        {
            // Example: a record saved by user 5 is kept while user 7 is logged in; a record with a
            // null LoggingUserId is deleted for any user.
            if (auditLogRecordToDelete == null || (auditLogRecordToDelete.LoggingUserId != null &&
                auditLogRecordToDelete.LoggingUserId != _loginInfoProvider.LoggedInUserId))
            {
                return;
            }

            try
            {
                await database.DeleteAsync(auditLogRecordToDelete).ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                MobileLogger.Instance.LogException(exception,
                    $"Deleting auditlog failed, exception occured. AuditLog:{auditLogRecordToDelete.ToDebugString()}");
                // Unlike saving, a failed delete is rethrown after it is logged.
                throw;
            }
        }
    }
}
