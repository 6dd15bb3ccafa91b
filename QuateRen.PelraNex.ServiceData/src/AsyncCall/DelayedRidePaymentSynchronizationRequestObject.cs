using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    /// <summary>
    /// Aszinkron teljesítés-szinkronizációhoz szükséges adatstruktúra.
    /// </summary>
    [Serializable]
    public class DelayedRidePaymentSynchronizationRequestObject
    {
        /// <summary>
        /// Fizetés időpontja.
        /// </summary>
        public DateTime DelayedPaymentTime { get; set; }

        /// <summary>
        /// Az utazás azonosítója.
        /// </summary>
        public long RideId { get; set; }

        /// <summary>
        /// Fizetési eszköz azonosítója
        /// </summary>
        public string AssetId { get; set; }

        /// <summary>
        /// Fizetési eszköz típusa
        /// </summary>
        public PaymentAssetType AssetType { get; set; }

        /// <summary>
        /// Passenger chosen cost center name
        /// </summary>
        public string CostCenterName { get; set; }
    }
}
