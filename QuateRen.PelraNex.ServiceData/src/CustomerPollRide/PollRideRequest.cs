/*
 * Polls one ride, identified by its RideId.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerPollRide {
    public class PollRideRequest : RequestBase {
        public long RideId { get; set; }
    }
}
