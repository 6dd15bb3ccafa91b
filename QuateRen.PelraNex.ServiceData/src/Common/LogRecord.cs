/*
 * One client log entry with a timestamp, an integer type code, a message and a version number.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Common
{
    public class LogRecord
    {
        public DateTime TimeStamp { get; set; }

        public int Type { get; set; }

        public string Message { get; set; }

        public string VersionNumber { get; set; }
    }
}
