/*
 * Request to mark one period balance, given by id within a service area, as failed.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Accounting
{
    public class MarkPeriodBalanceAsFailedRequest : RequestBase
    {
        public long PeriodBalanceId { get; set; }
        public long ServiceAreaId { get; set; }
    }
}
