/*
 * One stop of a ride: its place in the stop order, address text and GPS coordinates, estimated
 * arrival and planned departure times, a nullable process time, a state, and the participants
 * boarding or leaving there.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.RideStopParticipant;
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideStop
{
    public class RideStopInfo
    {
        public long Id { get; set; }
        public DateTime CreationDate { get; set; }
        public int OrderNumber { get; set; }
        public string Address { get; set; }
        public DateTime EstimatedArriveTime { get; set; }
        public GPSCoord GpsCoords { get; set; }
        public DateTime? ProcessTime { get; set; }
        public long RideId { get; set; }
        public IList<RideStopParticipantInfo> RideStopParticipantList { get; set; }
        public RideStopState State { get; set; }
        public DateTime PlannedDepartureTime { get; set; }
    }
}
