/*
 * Response listing DriverFareModificationComplainedRide entries in Rides; null until the property
 * is assigned.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide
{
    public class GetDriverFareModificationComplainedRidesResponse : ResponseBase
    {
        public List<DriverFareModificationComplainedRide> Rides { set;get; }
    }
}
