using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxiDrivers.FilterOptions
{
    /// <summary>
    /// A központi üzenetek szűrési opcióit tartalmazó osztály
    /// </summary>
    public class CentralMessageFilterOptions
    {
        /// <summary>
        /// Szűrt e-mail címek
        /// </summary>
        public string[] Emails { get; set; }

        /// <summary>
        /// Szűrt urh-k
        /// </summary>
        public string[] Urhs { get; set; }

        /// <summary>
        /// Kiválasztott kezdeti dátum
        /// </summary>
        public DateTime? FromDateTime { get; set; }

        /// <summary>
        /// Kiválasztott végdátum
        /// </summary>
        public DateTime? ToDateTime { get; set; }

        /// <summary>
        /// Összevont üzem azonosító
        /// </summary>
        public long? TaxiBrandId { get; set; }


        /// <summary>
        /// Lapozóban kihagyandó elemek száma
        /// </summary>
        public int SkipRecords { get; set; }

        /// <summary>
        /// Laphoz lekérendő elemek száma
        /// </summary>
        public int TakeRecords { get; set; }

        /// <summary>
        /// Rendezési oszlop
        /// </summary>
        public string SortColumn { get; set; }

        /// <summary>
        /// Növekvő rendezés
        /// </summary>
        public bool Ascending { get; set; }
    }
}
