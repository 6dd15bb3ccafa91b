/*
 * History entry of a ride refusal without penalty: driver, ride, reason text, action time and a
 * nullable DispoId.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Call6x6
{
    public class NoPenaltyForRideRefusalHistoryData
    {
        public DateTime ActionTime { get; set; }

        public long DriverId { get; set; }

        public string Reason { get; set; }

        public long RideId { get; set; }

        public int? DispoId { get; set; }
    }
}
