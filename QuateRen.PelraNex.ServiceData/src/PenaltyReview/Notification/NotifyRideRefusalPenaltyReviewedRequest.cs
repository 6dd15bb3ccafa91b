
namespace QuateRen.PelraNex.ServiceData.DTOs.PenaltyReview.Notification
{
    /// <summary>
    /// Review notice for a ride-refusal penalty, filled from the review result so the receiver sees
    /// the distances the decision was based on.
    /// </summary>
    public class NotifyRideRefusalPenaltyReviewedRequest : NotifyPenaltyReviewedRequest
    {
        public long DriverId { get; set; }

        // Snapshot properties. The review may change the original distance stored in the rejection during recalculation, 
        // thus providing the original distance helps to identify the underlying change during the review process.
        public int OriginalDistanceInMeters { get; set; }
        public int RecalculatedDistanceInMeters { get; set; }

        /// <summary>
        /// Copied as it stands from the review result and not computed here, so it always matches
        /// the reviewer's own figure.
        /// </summary>
        public int DistanceInMetersPercentage { get; set; }
        public int DistanceInMetersPercentageThreshold { get; set; }
        /// <summary>
        /// Throws ArgumentNullException before any property is assigned, so a half-filled notice is
        /// never built. PenaltyId and ReviewState are set on the base type.
        /// </summary>
        public NotifyRideRefusalPenaltyReviewedRequest(long penaltyId, long driverId, ReviewRefusedRidePenaltyResponse reviewResult)
        {
            if (reviewResult == null) throw new System.ArgumentNullException(nameof(reviewResult));

            PenaltyId = penaltyId;
            ReviewState = reviewResult.ReviewState;
            DriverId = driverId;
            OriginalDistanceInMeters = reviewResult.OriginalDistanceInMeters;
            RecalculatedDistanceInMeters = reviewResult.RecalculatedDistanceInMeters;
            DistanceInMetersPercentage = reviewResult.DistanceInMetersPercentage;
            DistanceInMetersPercentageThreshold = reviewResult.DistanceInMetersPercentageThreshold;
        }
    }
}
