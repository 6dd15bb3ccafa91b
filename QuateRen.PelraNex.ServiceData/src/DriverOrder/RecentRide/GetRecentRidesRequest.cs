/*
 * Paged query in which PageIndex selects the page and PageSize sets its length; the response's
 * HasMoreItems shows whether more pages exist.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder.RecentRide
{
    public class GetRecentRidesRequest : RequestBase
    {
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
