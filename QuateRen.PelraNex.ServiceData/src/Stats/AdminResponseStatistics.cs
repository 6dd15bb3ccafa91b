namespace QuateRen.PelraNex.ServiceData.DTOs.Stats
{
    /// <summary>
    /// Adminok fuvarátadási válaszidejére vonatkozó statisztikák
    /// </summary>
    public class AdminResponseStatistics
    {
        /// <summary>
        /// Összevont üzem neve
        /// </summary>
        public string BrandName { get; set; }

        /// <summary>
        /// Admin neve
        /// </summary>
        public string AdminName { get; set; }

        /// <summary>
        /// Átadás Varázslóban admin által elfogadási válaszra eltelt leghosszabb idő (mp)
        /// </summary>
        public double AcceptWizardMax { get; set; }

        /// <summary>
        /// Átadás Varázslóban admin által elfogadási válaszra eltelt idő átlaga (mp)
        /// </summary>
        public double AcceptWizardAvg { get; set; }

        /// <summary>
        /// Kiküldések száma Varázslóban, ahol elfogadásra eltelt idő meghaladta a beállított küszöbértéket
        /// </summary>
        public int AcceptWizardOverThresholdCount { get; set; }

        /// <summary>
        /// Kiküldések száma Varázslóban, ahol elfogadásra eltelt idő NEM haladta meg a beállított küszöbértéket
        /// </summary>
        public int AcceptWizardUnderThresholdCount { get; set; }

        /// <summary>
        /// Átadás AdminToolban admin által elfogadási válaszra eltelt leghosszabb idő (mp)
        /// </summary>
        public double AcceptToolImagesMax { get; set; }

        /// <summary>
        /// Átadás AdminToolban admin által elfogadási válaszra eltelt idő átlaga (mp)
        /// </summary>
        public double AcceptToolImagesAvg { get; set; }

        /// <summary>
        /// Kiküldések száma AdminToolban, ahol elfogadásra eltelt idő meghaladta a beállított küszöbértéket
        /// </summary>
        public int AcceptToolImagesOverThresholdCount { get; set; }

        /// <summary>
        /// Kiküldések száma AdminToolban, ahol elfogadásra eltelt idő NEM haladta meg a beállított küszöbértéket
        /// </summary>
        public int AcceptToolImagesUnderThresholdCount { get; set; }
    }
}
