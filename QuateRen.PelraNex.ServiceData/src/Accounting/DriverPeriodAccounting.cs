/*
 * Serializable row for one driver's balance in an accounting period. It holds display data for the
 * driver and company, invoice and receipt counts and totals, and the period amount with its
 * currency. It also holds the commission rate and amount, and flags for transfer inclusion and for
 * being above average.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Accounting
{
    [Serializable]
    public class DriverPeriodAccounting
    {
        public long Id { get; set; }

        /// <summary>
        /// Aktuális gépkocsivezető teljes neve kiiratásra.
        /// </summary>
        public string DriverName { get; set; }

        public string DriverUrh { get; set; }

        /// <summary>
        /// Email address of the driver.
        /// </summary>
        public string DriverEmailAddress { get; set; }

        public int InvoiceCount { get; set; }

        public int ReceiptCount { get; set; }

        public int PeriodBalanceState { get; set; }
        public string CompanyName { get; set; }
        public string CompanyAccountNumber { get; set; }
        public double PeriodAmount { get; set; }
        public string Currency { get; set; }
        public bool IsInculededInTransfer { get; set; }
        /// <summary>
        /// An int, so a fractional commission rate cannot be expressed here, unlike the double
        /// amounts next to it.
        /// </summary>
        public int CommissionRate { get; set; }
        public double CommissionAmount { get; set; }
        public double TotalInvoiceAmount { get; set; }
        public double TotalReceiptAmount { get; set; }
        public bool DriverAboveAverage { get; set; }
    }
}
