/*
 * History entry of a ride refused by a driver, with the time, DriverUrh, and whether the driver
 * refused actively.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Call6x6
{
    public class RideRefusedHistoryData
    {
        public DateTime RefuseTime { get; set; }

        public long DriverId { get; set; }

        public string DriverUrh { get; set; }

        public long RideId { get; set; }

        public bool IsActivelyRefusedByDriver { get; set; }
    }
}
