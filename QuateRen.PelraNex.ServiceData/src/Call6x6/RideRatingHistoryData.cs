/*
 * Rating entry for a ride: nullable car and driver ratings, so either can be missing, free text,
 * time, who rated, the customer's first and last names, and a phone ride flag.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Call6x6
{
    public class RideRatingHistoryData
    {
        public int? CarRating { get; set; }

        public int? DriverRating { get; set; }

        public string RatingText { get; set; }

        public DateTime RatingTime { get; set; }

        public long RideId { get; set; }

        public string RatingBy { get; set; }

        public string CustomerFirstName { get; set; }

        public string CustomerLastName { get; set; }

        public bool IsPhoneRide { get; set; }
    }
}
