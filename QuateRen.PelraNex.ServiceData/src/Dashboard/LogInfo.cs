/*
 * One log record: module name, timestamp, type, thread number and message.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Dashboard
{
    public class LogInfo
    {
        public string ModulName { get; set; }

        public DateTime DateTime { get; set; }

        /// <summary>
        /// Type is free text, not an enum.
        /// </summary>
        public string Type { get; set; }

        public int Thread { get; set; }

        public string Message { get; set; }
    }
}
