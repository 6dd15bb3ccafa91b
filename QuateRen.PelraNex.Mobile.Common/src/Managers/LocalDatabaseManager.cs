using QuateRen.PelraNex.Mobile.Common.Models;
using SQLite;

namespace QuateRen.PelraNex.Mobile.Common.Managers
{
    /// <summary>
    /// Provides access to the local database of logging db (<see cref="LoggingDatabase"/>).
    /// </summary>
    public class LocalDatabaseManager
    {
        private static LoggingDatabase loggingDatabase;

        /// <summary>
        /// Gets an instance of <see cref="LoggingDatabase"/>, which can be used for database operations.
        /// </summary>
        public static LoggingDatabase LoggingDatabase
        {
            get
            {
                if (loggingDatabase == null)
                {
                    // Created on first access and reused; the check is not locked, so two threads
                    // arriving at once could each open a connection.
                    loggingDatabase = new LoggingDatabase(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LoggingDB.db3"));
                }
                return loggingDatabase;
            }
        }
    }
}
