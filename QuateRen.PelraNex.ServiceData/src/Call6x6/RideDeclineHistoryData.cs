/*
 * History entry of a ride decline with its time, DeclineType, cause text and finality flag, plus
 * nullable DriverId and DriverId6x6 and a DriverUrh string.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Call6x6
{
    public class RideDeclineHistoryData
    {
        public DateTime DeclineTime { get; set; }

        public DeclineType DeclineType { get; set; }

        public long? DriverId { get; set; }

        public int? DriverId6x6 { get; set; }

        public string DriverUrh { get; set; }

        public long RideId { get; set; }

        public bool IsDeclineFinal { get; set; }

        public string DeclineCause { get; set; }
    }
}
