/*
 * Response carrying three rating averages as doubles plus a list of the latest Review entries.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System.Collections.Generic;
namespace QuateRen.PelraNex.ServiceData.DTOs.Stats
{
    public class GetReviewsResponse : ResponseBase
    {
        /// <summary>
        /// An unset average stays 0.0, which reads the same as a real average of zero.
        /// </summary>
        public double AverageOverallRating { get; set; }
        public double AverageDriverRating { get; set; }
        public double AverageCarRating { get; set; }

        public List<Review> LatestReviews { get; set; }
    }
}
