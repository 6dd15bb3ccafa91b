/*
 * SQLite row for one log message with its time, numeric type and app version.
 */
using SQLite;
using System;

namespace QuateRen.PelraNex.Mobile.Common.Entities.LocalDatabase
{
    public class LogRecord
    {
        /// <summary>
        /// sqlite-net needs a parameterless constructor to build rows read from the database.
        /// </summary>
        public LogRecord()
        {
        }

        public LogRecord(DateTime timeStamp, Int32 type, String message, string versionCode)
        {
            TimeStamp = timeStamp;
            Type = type;
            Message = message;
            VersionCode = versionCode;
        }

        [PrimaryKey, AutoIncrement]
        public Int32 ID { get; set; }

        public DateTime TimeStamp { get; set; }

        public Int32 Type { get; set; }

        public string Message { get; set; }
        /// <summary>
        /// Neither constructor sets this, so new records start with null.
        /// </summary>
        public DateTime? SyncedWithServer { get; set; }
        public string VersionCode { get; set; }
    }
}
