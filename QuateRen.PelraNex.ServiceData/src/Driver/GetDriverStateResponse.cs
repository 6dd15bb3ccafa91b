/*
 * Gathers a driver's status into one reply: the state, registration state and live state, the
 * current and next ride ids, a restriction window and its cause, whether more rides are allowed,
 * and an unread message count.
 */
using QuateRen.PelraNex.Data.Common.DriverLiveState;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration;
using QuateRen.PelraNex.Common.CommunicationBase;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class GetDriverStateResponse : ResponseBase
    {
        public DriverState DriverState { get; set; }
        public DriverRegistrationState RegistrationState { get; set; }
        public DriverLiveState LiveState { get; set; }
        /// <summary>
        /// Both ride ids are nullable, so an unset ride is null rather than zero.
        /// </summary>
        public long? CurrentlyAssignedRideId { get; set; }
        public long? NextRideId { get; set; }

        /// <summary>
        /// Both ends of the restriction are nullable, so a window can have either bound, both or
        /// neither.
        /// </summary>
        public DateTime? RestrictedFrom { get; set; }
        public DateTime? RestrictedTo { get; set; }
        public bool IsMoreRideAllowed { get; set; }
        public string RestrictionCause { get; set; }
        public int UnreadCentralMessageCount { get; set; }
    }
}
