/*
 * One stop of a ride: its sequence number, address text and GPS coordinates, creation, estimated,
 * planned and processing times, its state, and the participants at that stop.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder.GetRideStopList
{
    public class RideStop
    {
        public long Id { get; set; }
        public DateTime CreationDate { get; set; }
        public int OrderNumber { get; set; }
        public string Address { get; set; }
        public DateTime EstimatedArriveTime { get; set; }
        public GPSCoord GpsCoords { get; set; }
        /// <summary>
        /// Nullable, unlike the creation, estimated and planned times, which are plain DateTime
        /// values.
        /// </summary>
        public DateTime? ProcessTime { get; set; }
        /// <summary>
        /// Links back to the owning ride, the same id that GetRideStopListRequest takes.
        /// </summary>
        public long RideId { get; set; }
        public IList<RideStopParticipant> RideStopParticipantList { get; set; }
        public RideStopState State { get; set; }
        public DateTime PlannedDepartureTime { get; set; }
    }
}
