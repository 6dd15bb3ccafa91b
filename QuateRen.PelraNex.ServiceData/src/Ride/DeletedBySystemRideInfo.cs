/*
 * Carries a ride's serial number, currency, start and destination addresses and ride time as plain
 * settable values, with no logic.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride
{
    public class DeletedBySystemRideInfo
    {
        public string RideSerialNumber { get; set; }
        public string Currency { get; set; }
        public string AddressFrom { get; set; }
        public string AddressTo { get; set; }
        public DateTime RideTime { get; set; }
    }
}
