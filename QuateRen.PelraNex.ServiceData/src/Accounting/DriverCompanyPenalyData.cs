/*
 * Groups penalty rows for one driver and one company within a brand and service area, with the
 * currency taken from that service area.
 */
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.Accounting
{
    public class DriverCompanyPenalyData
    {
        public long TaxiBrandId { get; set; }
        public long ServiceAreaId { get; set; }
        public string ServiceAreaCurrency { get; set; }
        public long DriverId { get; set; }
        public long CompanyId { get; set; }
        public List<PenaltyInfo> PenaltyRows { get; set; }
    }
}
