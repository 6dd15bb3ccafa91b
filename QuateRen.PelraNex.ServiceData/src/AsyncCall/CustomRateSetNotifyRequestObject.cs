using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    /// <summary>
    /// Aszinkron egyedi tarifa értesítéshez szükséges adatstuktúra.
    /// </summary>
    [Serializable]
    public class CustomRateSetNotifyRequestObject
    {
        /// <summary>
        /// A tarifa tartomány ID amibe a tarife tartozik.
        /// </summary>
        public long ServiceAreaId { get; set; }

        /// <summary>
        /// Márka ID.
        /// </summary>
        public long BrandId { get; set; }

        /// <summary>
        /// Az egyedi tarifa ID amit értesíteni kell.
        /// </summary>
        public long RateSetId { get; set; }

        /// <summary>
        /// Az egyedi tarifa utolsó módosításának a dátuma, ami a szinkronból származik.
        /// </summary>
        public DateTime ModifiedDateTime { get; set; }
    }
}
