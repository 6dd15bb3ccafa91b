/*
 * Tariff rate set for one taxi brand and service area, with fare base and fees held as integers
 * and optional weekday, hour and date bounds.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Tariff
{
    public class RateSetInfo
    {
        //RateSet properties
        public long RateSetId { get; set; }
        /// <summary>
        /// Peripherial and Local each have a base fee, a per-km fee and a wait fee.
        /// </summary>
        public int PeripherialFee { get; set; }
        public int PeripherialKmFee { get; set; }
        public int PeripherialWaitFee { get; set; }
        /// <summary>
        /// DayOfWeek, StartHour, StartDate and EndDate are all nullable, so a rate set may carry
        /// none of them.
        /// </summary>
        public int? DayOfWeek { get; set; }
        public int? StartHour { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int FareBase { get; set; }
        public int LocalFee { get; set; }
        public int LocalKmFee { get; set; }
        public int LocalWaitFee { get; set; }
        //Linked parent entity
        public long TaxiBrandId { get; set; }
        public long ServiceAreaId { get; set; }
    }
}
