/*
 * Paged request with a page index and page size, plus a customer phone number.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide
{
    public class ListPreOrdersRequest : RequestBase
    {
        public int PageIndex { get; set; }

        public int PageSize { get; set; }

        public string CustomerPhoneNumber { get; set; }
    }
}
