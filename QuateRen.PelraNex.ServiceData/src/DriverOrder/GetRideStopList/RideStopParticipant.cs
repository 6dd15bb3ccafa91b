/*
 * A named person at a ride stop, with a success flag and a nullable processing time.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder.GetRideStopList
{
    public class RideStopParticipant
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public bool IsSuccessful { get; set; }
        public DateTime? ProcessTime { get; set; }
    }
}
