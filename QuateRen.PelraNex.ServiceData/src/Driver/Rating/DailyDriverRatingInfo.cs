/*
 * Holds one driver's average rating for a single day together with how many ratings that average
 * covers.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Rating
{
    public class DailyDriverRatingInfo
    {
        public long DriverId { get; set; }
        public DateTime Day { get; set; }
        public double AvarageDriverRating { get; set; }
        public int RatingCount { get; set; }
    }
}
