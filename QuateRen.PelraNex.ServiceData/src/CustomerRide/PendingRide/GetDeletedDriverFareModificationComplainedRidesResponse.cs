/*
 * Response whose Rides list holds DeletedDriverFareModificationComplainedRide entries; it is null
 * unless a sender assigns it.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide
{
    public class GetDeletedDriverFareModificationComplainedRidesResponse : ResponseBase
    {
        public List<DeletedDriverFareModificationComplainedRide> Rides { get; set; }
    }
}
