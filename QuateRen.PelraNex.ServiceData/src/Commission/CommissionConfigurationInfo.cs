/*
 * Commission configuration of a taxi brand, valid from a date, with a TimeRange integer and its
 * list of heads.
 */
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.Commission
{
    public class CommissionConfigurationInfo
    {
        public long Id { get; set; }

        public int TimeRange { get; set; }

        public DateTime ValidFrom { get; set; }

        public List<CommissionConfigurationHeadInfo> CommissionHeads { get; set; }

        public long TaxiBrandId { get; set; }
    }
}
