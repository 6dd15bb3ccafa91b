/*
 * Carries a ride id, a coordinate pair and the sender's timestamp. AcceptRideRequest wraps it to
 * accept a ride.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class AcceptRideInfo
    {
        public long RideId { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public DateTime SenderTimestamp { get; set; }
    }
}
