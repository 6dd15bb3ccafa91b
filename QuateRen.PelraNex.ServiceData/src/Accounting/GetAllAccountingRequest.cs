/*
 * Request to list accountings, filtered by a single service area id.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Accounting
{
    public class GetAllAccountingRequest : RequestBase
    {
        public long ServiceAreaId { get; set; }
    }
}
