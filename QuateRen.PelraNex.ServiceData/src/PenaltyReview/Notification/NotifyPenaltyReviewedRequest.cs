using QuateRen.PelraNex.ServiceData.DTOs.Penalty;

namespace QuateRen.PelraNex.ServiceData.DTOs.PenaltyReview.Notification
{
    /// <summary>
    /// This tells the outcome of a penalty review.
    /// </summary>
    public class NotifyPenaltyReviewedRequest
    {
        /// <summary>
        /// Büntetés linkje
        /// </summary>
        public long PenaltyId { get; set; }
        /// <summary>
        /// Elfogadás / elutasítás
        /// </summary>
        public PenaltyState ReviewState { get; set; }
    }
}
