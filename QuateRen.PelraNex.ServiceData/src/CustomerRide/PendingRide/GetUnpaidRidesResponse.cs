/*
 * Response listing UnpaidRide entries, the same type GetPendingRidesResponse uses for UnpaidRides.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide
{
    public class GetUnpaidRidesResponse : ResponseBase
    {
        public List<UnpaidRide> Rides { get; set; }
    }
}
