/*
 * One page of recent rides; HasMoreItems tells the caller whether to request the next PageIndex.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder.RecentRide
{
    public class GetRecentRidesResponse : ResponseBase
    {
        public List<RecentRideInfo> Rides { get; set; }
        public bool HasMoreItems { get; set; }
    }
}
