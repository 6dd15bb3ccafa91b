/*
 * Serializable payload with an accounting period's start and end times and a list of commission
 * data, one entry per driver.
 */
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    [Serializable]
    public class CommissionSenderTo6x6RequestObject
    {
        public DateTime AccountingStartTime { get; set; }
        public DateTime AccountingEndTime { get; set; }
        public List<DriverCommissionData> DriverCommissionDatas { get; set; }
    }
}
