/*
 * Service instance entry: machine and service name, IP addresses in one string, and nullable last
 * start, stop and signal times.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Common
{
    public class Service
    {
        public long Id { get; set; }

        public string MachineName { get; set; }

        public string ServiceName { get; set; }

        public string IPAddresses { get; set; }

        public DateTime? LastStartTime { get; set; }

        public DateTime? LastStopTime { get; set; }

        public DateTime? LastSignalTime { get; set; }
    }
}
