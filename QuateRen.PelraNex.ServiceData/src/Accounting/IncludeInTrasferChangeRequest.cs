/*
 * Request to switch whether one period balance is included in a transfer, identified by accounting
 * code, balance id and service area id.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Accounting
{
    public class IncludeInTrasferChangeRequest : RequestBase
    {
        public string AccountingCode { get; set; }
        public long PeriodBalanceId { get; set; }
        public bool IsIncludedInTranser { get; set; }
        public long ServiceAreaId { get; set; }
    }
}
