using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Stats
{
    /// <summary>
    /// Utakkal kapcsolatos általános statisztikák számításához szükséges adatok
    /// </summary>
    public class RideStatistics
    {
        /// <summary>
        /// Both bounds default to the same local instant, so the query period is empty until it is
        /// set.
        /// </summary>
        public RideStatistics()
        {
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
        /// Vizsgált időszakban bármilyen státuszú utak száma. Elutasított autóhívást nem tartalmazza
        /// </summary>
        public int RideCount { get; set; }

        /// <summary>
        /// Vizsgált időszakban lemondott utak száma
        /// </summary>
        public int DeclinedCount { get; set; }

        /// <summary>
        /// Vizsgált időszakban elutasított utak száma
        /// </summary>
        public int RefusedCount { get; set; }

        /// <summary>
        /// Vizsgált időszakban törölt utak száma
        /// </summary>
        public int DeletedCount { get; set; }

        /// <summary>
        /// Vizsgált időszakban elfogadott utak száma
        /// </summary>
        public int AcceptedCount { get; set; }

        /// <summary>
        /// Vizsgált időszakban teljesített utak száma
        /// </summary>
        public int CompletedCount { get; set; }

        /// <summary>
        /// Vizsgált időszakban panasszal érintett utak száma
        /// </summary>
        public int ComplaintCount { get; set; }

        /// <summary>
        /// Összes úthoz képest panasszal érintett utak aránya
        /// </summary>
        public double ComplaintRatio { get; set; }
    }
}
