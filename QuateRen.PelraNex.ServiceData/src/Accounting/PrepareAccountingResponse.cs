/*
 * Serializable result of preparing an accounting: a success flag and message, per-driver period
 * rows and the overall AccountingInfo summary, and the list and summary stay null unless set.
 */
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.Accounting
{
    [Serializable]
    public class PrepareAccountingResponse
    {
        public bool Success { get; set; }

        public string Message { get; set; }

        public List<DriverPeriodAccounting> DriverPeriodAccountings { get; set; }

        public AccountingInfo AccountingInfo { get; set; }
    }
}
