using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Stats
{
    /// <summary>
    /// Taxisokkal kapcsolatos statisztikák számításához szükséges adatok
    /// </summary>
    public class TaxiDriverStatistics
    {
        /// <summary>
        /// As in the other statistics DTOs, StartDate and EndDate both default to the same local
        /// now.
        /// </summary>
        public TaxiDriverStatistics()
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
        /// Taxis e-mail címe
        /// </summary>
        public string DriverEmailAddress { get; set; }

        /// <summary>
        /// Kept next to the email address so a driver can be identified either way.
        /// </summary>
        public string DriverUrh { get; set; }

        public string TaxiLicenseNumber { get; set; }

        /// <summary>
        /// Vizsgált időszakban bármilyen státuszú utak száma. Elutasított autóhívást nem tartalmazza
        /// </summary>
        public int RideCount { get; set; }

        /// <summary>
        /// Vizsgált időszakban lemondott utak száma
        /// </summary>
        public int DeclinedCount { get; set; }

        /// <summary>
        /// Vizsgált időszakban taxisok által elutasított utak száma
        /// </summary>
        public int DriverRefusedCount { get; set; }

        /// <summary>
        /// Vizsgált időszakban taxisok által lemondott utak száma
        /// </summary>
        public int DriverDeclinedCount { get; set; }

        /// <summary>
        /// Vizsgált időszakban teljesített utak száma
        /// </summary>
        public int CompletedCount { get; set; }

        /// <summary>
        /// Összes úthoz képest teljesített utak aránya
        /// </summary>
        public double CompletedRatio { get; set; }

       /// <summary>
        /// Vizsgált időszakban taxisok által teljesített utakon töltött idő
        /// </summary>
        public double InRideHours { get; set; }

        /// <summary>
        /// Vizsgált időszakban taxisok által teljesített utakon megtett km-ek
        /// </summary>
        public int InRideKms { get; set; }

        /// <summary>
        /// Vizsgált időszakban taxisok által teljesített utakból származó bevétel
        /// </summary>
        public double TotalIncome { get; set; }

        /// <summary>
        /// Vizsgált időszakban taxisok által teljesített utakból számított jutalék
        /// </summary>
        public double TotalCommission { get; set; }

        /// <summary>
        /// Vizsgált időszakban taxisokra kiszabott büntetések összege
        /// </summary>
        public double TotalPenalty { get; set; }
    }
}
