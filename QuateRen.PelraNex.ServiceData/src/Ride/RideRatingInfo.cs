/*
 * One rating for a ride: separate car and driver scores, free text, the ride, driver and customer
 * ids, and the list of selected rating options.
 */
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride
{
    public class RideRatingInfo
    {
        public long Id { get; set; }

        public int CarRating { get; set; }

        public int DriverRating { get; set; }

        public string RatingText { get; set; }

        public long RideId { get; set; }

        public long DriverId { get; set; }

        public long CustomerId { get; set; }

        public IList<SelectedRideRatingOptionInfo> SelectedRideRatingOptionList { get; set; }
    }
}
