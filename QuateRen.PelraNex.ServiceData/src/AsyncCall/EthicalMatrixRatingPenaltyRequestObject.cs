using QuateRen.PelraNex.InternalServiceData.EthicalMatrix;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    /// <summary>
    /// The penalty is tied to a driver within one brand and service area.
    /// </summary>
    [Serializable]
    public class EthicalMatrixRatingPenaltyRequestObject
    {
        public long DriverId { get; set; }
        public long BrandId { get; set; }
        public long ServiceAreaId { get; set; }

        /// <summary>
        /// Penalty time.
        /// </summary>
        public DateTime PenaltyTime { get; set; }
        /// <summary>
        /// Itemtype
        /// </summary>
        public EthicalMatrixItemTypeDTO ItemType { get; set; }
        /// <summary>
        /// Associated Ride Id if any.
        /// </summary>
        /// NULLABLE.
        public long? RideId { get; set; }
    }
}
