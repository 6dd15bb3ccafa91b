/*
 * Records whether a participant appeared at a ride stop, naming both by id, along with the time
 * the check was processed.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class SetParticipantAppearedAtRideStopStatusRequest : RequestBase
    {
        public long RideStopId { get; set; }
        public long ParticipantId { get; set; }
        public bool IsAppeared { get; set; }
        public DateTime ProcessTime { get; set; }
    }
}
