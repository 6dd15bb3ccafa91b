/*
 * Decline payload with a ride id, a cause id, a coordinate pair and the sender's timestamp.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class DeclineRideInfo
    {
        public long RideId { get; set; }

        /// <summary>
        /// A numeric cause id, unlike RefuseRideInfo, which sends its cause as free text.
        /// </summary>
        public long DeclineCauseId { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public DateTime SenderTimestamp { get; set; }
    }
}
