using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.ProgressIndication
{
    /// <summary>
    ///     Logikai eljárásokban a progress indikátorok működéséhez
    ///     alapul szolgáló osztály, amely segítsége korrektül fog
    ///     működni egy progress bar.
    /// </summary>
    [Serializable]
    public class ProgressLevel
    {
        /// <summary>
        ///     Az aktuális végrehajtott elemek száma.
        /// </summary>
        public int Current { get; set; }

        /// <summary>
        ///     A végrehajtandó elemek száma.
        /// </summary>
        public int Total { get; set; }
    }
}
