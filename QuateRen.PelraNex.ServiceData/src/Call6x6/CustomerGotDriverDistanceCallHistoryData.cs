/*
 * History entry of a ride recording the driver distance in whole minutes, the action time and the
 * DriverUrh string.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Call6x6
{
    public class CustomerGotDriverDistanceCallHistoryData
    {
        public long RideId { get; set; }

        public int DriverDistanceInMinutes { get; set; }

        public DateTime ActionTime { get; set; }

        public string DriverUrh { get; set; }
    }
}
