/*
 * VoIP call record on a ride between passenger and driver: passenger phone number, call time,
 * nullable dispatcher id, call state, and IsFromDriver telling which side called.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Call6x6
{
    public class VoipCallData
    {
        public string PassengerPhoneNumber { get; set; }

        public DateTime CallTime { get; set; }

        public int? DispatcherId { get; set; }

        public long DriverId { get; set; }

        public long RideId { get; set; }

        public bool IsFromDriver { get; set; }

        public VoipCallState CallState { get; set; }
    }
}
