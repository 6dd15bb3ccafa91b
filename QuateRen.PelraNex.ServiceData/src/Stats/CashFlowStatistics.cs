using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Stats
{
    /// <summary>
    /// Általános cash flow statisztikák számításához szükséges adatok
    /// </summary>
    public class CashFlowStatistics
    {
        /// <summary>
        /// Both bounds default to the same instant, giving an empty period until the caller sets
        /// them.
        /// </summary>
        public CashFlowStatistics()
        {
            // DateTime.Now is local time; it must be compared against data stored in the same kind
            // of time.
            var now = DateTime.Now;

            StartDate = now;
            EndDate = now;
        }

        /// <summary>
        /// Lekérdezési időszak eleje
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Lekérdezési időszak vége
        /// </summary>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Vizsgált időszakban teljesített utak összege
        /// </summary>
        public double TotalIncome { get; set; }

        /// <summary>
        /// Vizsgált időszakban teljesített utakból számított jutalék összege
        /// </summary>
        public double TotalCommission { get; set; }

        /// <summary>
        /// Vizsgált időszakban bankkártyás fizetések száma
        /// </summary>
        public int CardPaymentCount { get; set; }

        /// <summary>
        /// Vizsgált időszakban készpénzes fizetések száma
        /// </summary>
        public int CashPaymentCount { get; set; }

        /// <summary>
        /// Vizsgált időszakban SimplePay-jel fizetett utak aránya
        /// </summary>
        public double SimplePayRatio { get; set; }

        /// <summary>
        /// Vizsgált időszakban kiadott kedvezményutalványok száma
        /// </summary>
        public int IssuedVoucherCount { get; set; }

        /// <summary>
        /// Vizsgált időszakban kiadott kedvezményutalványok összege
        /// </summary>
        public double IssuedVoucherSum { get; set; }

        /// <summary>
        /// Vizsgált időszakban beváltott kedvezményutalványok száma
        /// </summary>
        public int UsedVoucherCount { get; set; }

        /// <summary>
        /// Vizsgált időszakban beváltott kedvezményutalványok összege
        /// </summary>
        public double UsedVoucherSum { get; set; }

        /// <summary>
        /// Vizsgált időszakban nem felhasznált, érvényes kedvezményutalványok száma
        /// </summary>
        public int UnusedValidVoucherCount { get; set; }

        /// <summary>
        /// Vizsgált időszakban nem felhasznált, érvényes kedvezményutalványok összege
        /// </summary>
        public double UnusedValidVoucherSum { get; set; }

        /// <summary>
        /// Vizsgált időszakban nem felhasznált, lejárt érvényességű  kedvezményutalványok száma
        /// </summary>
        public int UnusedExpiredVoucherCount { get; set; }

        /// <summary>
        /// Vizsgált időszakban nem felhasznált, lejárt érvényességű kedvezményutalványok összege
        /// </summary>
        public double UnusedExpiredVoucherSum { get; set; }
    }
}
