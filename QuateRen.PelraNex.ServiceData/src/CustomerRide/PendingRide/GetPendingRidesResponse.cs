/*
 * Response grouping six separate lists of PendingRideBase subtypes, one per kind of pending item,
 * so clients read each kind from its own property.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide
{
    public class GetPendingRidesResponse : ResponseBase
    {
        /// <summary>
        /// Each list is independent; any list left unassigned is null, not empty.
        /// </summary>
        public List<UnpaidRide> UnpaidRides { get; set; }
        public List<RideShareInvitation> RideShareInvitations { get; set; }
        public List<DriverFareModification> DriverFareModifications { get; set; }
        public List<DeletedRideFareModification> DeletedRideFareModifications { get; set; }
        public List<AwaitedRideShare> AwaitedRideShares { get; set; }
        public List<AwaitedFareModification> AwaitedFareModifications { get; set; }

    }
}
