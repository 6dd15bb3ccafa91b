/*
 * One page of RecentRideBasicDetails, with HasMoreItems marking whether further pages follow, as
 * in ListPreOrdersResponse.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.RecentRide
{
    public class GetRecentRidesResponse : ResponseBase
    {
        public List<RecentRideBasicDetails> Rides { get; set; }

        public bool HasMoreItems { get; set; }
    }
}
