/*
 * Describes one period by its start and end dates, with the number of rides counted in it.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class RidesInPeriods
    {
        public DateTime PeriodStartDate { get; set; }
        public DateTime PeriodEndDate { get; set; }
        public int RideCount { get; set; }
    }
}
