/*
 * Data carriers for penalty review calls. The request names the penalty, its time, the review
 * record and the deletion type. The responses return the resulting PenaltyState, and one of them
 * also carries a percentage threshold.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Penalty;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.PenaltyReview
{
    public class ReviewPenaltyByDistanceResponse
    {
        public PenaltyState ReviewState { get; set; }
        public int DistanceInMetersPercentageThreshold { get; set; }
    }

    /// <summary>
    /// Base of ReviewRefusedRidePenaltyRequest, which adds ride, driver, brand and area ids.
    /// </summary>
    public class ReviewPenaltyRequest
    {
        public long PenaltyId { get; set; }

        public DateTime PenaltyTime { get; set; }
        public long PenaltyReviewId { get; set; }
        public PenaltyDeletionType PenaltyDeletionType { get; set; }
    }

    public class ReviewPenaltyResponse
    {
        public PenaltyState ReviewState { get; set; }
    }
}
