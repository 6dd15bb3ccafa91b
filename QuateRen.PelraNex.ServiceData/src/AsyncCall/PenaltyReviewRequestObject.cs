using QuateRen.PelraNex.ServiceData.DTOs.Penalty;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    /// <summary>
    /// Aszinkron PENALTY_REVIEW beszúráshoz szükséges adatstruktúra.
    /// </summary>
    [Serializable]
    public class PenaltyReviewRequestObject
    {
        /// <summary>
        /// Büntetés ID. (PENALTY.PENALTYID)
        /// </summary>
        public long PenaltyId { get; set; }

        /// <summary>
        /// Büntetés ideje.
        /// </summary>
        public DateTime PenaltyTime { get; set; }

        /// <summary>
        /// Büntetés felülvizsgálat ID. (PENALTY_REVIEW.PENALTY_REVIEW_ID)
        /// </summary>
        public long PenaltyReviewId { get; set; }

        /// <summary>
        /// Büntetés törlés típus.
        /// </summary>
        public PenaltyDeletionType PenaltyDeletionType { get; set; }
    }
}
