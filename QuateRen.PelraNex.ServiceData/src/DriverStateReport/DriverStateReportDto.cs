/*
 * Records a driver's reported state at a given action time.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverStateReport
{
    public class DriverStateReportDto
    {
        public long DriverId { get; set; }
        public DateTime ActionTime { get; set; }
        public DriverStateReportValue State { get; set; }

        /// <summary>
        /// GetHashCode is not overridden, so the hash differs per instance rather than per value;
        /// ActionTime is formatted with the current culture.
        /// </summary>
        public override string ToString()
        {
            return $"DriverId: {DriverId} | ActionTime: {ActionTime} | State: {State} | Hash: {GetHashCode()}";
        }
    }
}
