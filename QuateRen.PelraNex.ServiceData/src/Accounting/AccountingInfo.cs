/*
 * Carries the summary of one accounting record: a string code, the creation date and the period's
 * start and end, a driver count, an integer state value and summed amounts, plus an average
 * invoice amount with a whole-number allowed deviation.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Accounting
{
    [Serializable]
    public class AccountingInfo
    {
        public string AccountingCodeGuid { get; set; }

        public int AcceptableDeviationFromAverage { get; set; }

        public double AverageAggregatedInvoiceAmount { get; set; }

        public DateTime AccountingCreationDate { get; set; }

        public DateTime AccountingStartDate { get; set; }

        public DateTime AccountingEndDate { get; set; }

        /// <summary>
        /// Gépkocsivezetők száma.
        /// </summary>
        public int DriverCount { get; set; }

        /// <summary>
        /// AccountState lookup value.
        /// </summary>
        public int AccountState { get; set; }

        public double SumPeriodAmount { get; set; }

        public double SumAmount { get; set; }
    }
}
