/*
 * Response returning SharedRide entries in Rides, each a PendingRideBase with a fare part.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide
{
    public class GetSharedRidesResponse : ResponseBase
    {
        public List<SharedRide> Rides { get; set; }
    }
}
