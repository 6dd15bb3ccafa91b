/*
 * Paged request carrying only a page index and a page size.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.RecentRide
{
    public class GetRecentRidesRequest : RequestBase
    {
        public int PageIndex { get; set; }

        public int PageSize { get; set; }
    }
}
