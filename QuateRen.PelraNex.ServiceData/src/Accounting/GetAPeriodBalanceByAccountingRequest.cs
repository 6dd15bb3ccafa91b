/*
 * Request to fetch the period balances of one accounting, keyed by its code string and service
 * area id.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Accounting
{
    public class GetAPeriodBalanceByAccountingRequest : RequestBase
    {
        public string AccountingCode { get; set; }
        public long ServiceAreaId { get; set; }
    }
}
