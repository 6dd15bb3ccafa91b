/*
 * Serializable input listing the period balance ids whose invoices are grouped and zipped, plus a
 * brand id and a culture name.
 */
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    [Serializable]
    public class GroupAndZipInvoicesRequestObject
    {
        public List<long> PeriodBalanceIDs { get; set; }
        public long BrandID { get; set; }
        public string CultureName { get; set; }
    }
}
