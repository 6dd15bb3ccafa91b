using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Stats
{
    /// <summary>
    /// Telefonszám alapján, utasokhoz kapcsolódó statisztikák.
    /// </summary>
    public class PassengerStatistics
    {
        /// <summary>
        /// Both bounds default to now, and the country code defaults to "HU", so a number given
        /// without a code is read as such.
        /// </summary>
        public PassengerStatistics()
        {
            var now = DateTime.Now;

            StartDate = now;
            EndDate = now;
            PhoneNumberCountryCode = "HU";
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
        /// Utas telefonszáma
        /// </summary>
        public string PassengerPhoneNumber { get; set; }

        /// <summary>
        /// Utas telefonszámának országkódja
        /// </summary>
        public string PhoneNumberCountryCode { get; set; }

        /// <summary>
        /// Összes teljesített utak száma a vizsgált időszakban
        /// </summary>
        public int RideCount { get; set; }

        /// <summary>
        /// Összes útjának az összege a vizsgált időszakban
        /// </summary>
        public double TotalAmount { get; set; }

        /// <summary>
        /// Bankkártyás fizetések száma a vizsgált időszakban
        /// </summary>
        public int CardPaymentCount { get; set; }

        /// <summary>
        /// Készpénzes fizetések száma a vizsgált időszakban
        /// </summary>
        public int CashPaymentCount { get; set; }
    }
}
