/*
 * Signals that the driver takes no more rides, with a coordinate pair and the sender's timestamp;
 * it names no ride.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder.NoMoreRide
{
    public class DriverNoMoreRideRequest : RequestBase
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public DateTime SenderTimestamp { get; set; }
    }
}
