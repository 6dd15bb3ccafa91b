/*
 * Serializable batch of PeriodBalanceInvoices entries, each linking a period balance to its
 * invoice insert call ids.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Accounting;
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    [Serializable]
    public class UpdatePeriodBalancesRequestObject
    {
        public List<PeriodBalanceInvoices> PeriodBalancesToUpdate { get; set; }
    }
}
