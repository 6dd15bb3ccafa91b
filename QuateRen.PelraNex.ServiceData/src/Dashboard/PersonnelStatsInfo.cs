/*
 * Registration and resignation counts for the current week and month, with each range's first and
 * last day.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Dashboard
{
    public class PersonnelStatsInfo
    {
        public int ThisWeekRegistrationCount { get; set; }

        public int ThisMonthRegistrationCount { get; set; }

        public int ThisWeekResignationCount { get; set; }

        public int ThisMonthResignationCount { get; set; }

        /// <summary>
        /// These day bounds let a caller show which range each count covers.
        /// </summary>
        public DateTime ThisMonthFirstDay { get; set; }

        public DateTime ThisMonthLastDay { get; set; }

        public DateTime ThisWeekFirstDay { get; set; }

        public DateTime ThisWeekLastDay { get; set; }
    }
}
