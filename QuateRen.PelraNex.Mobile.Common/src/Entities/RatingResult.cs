/*
 * Rating submission for a ride. Driver and car ratings start at zero, while the selected
 * predefined text ids and the commentary stay null until assigned.
 */
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.Mobile.Common.Entities
{
    public class RatingResult
    {
        public RatingResult()
        {
            DriverRating = 0;
            CarRating = 0;
        }
        public long RideId { get; set; }
        public Int32 DriverRating { get; set; }
        public Int32 CarRating { get; set; }

        public IEnumerable<long> SelectedPredefinedTextIds { get; set; }
        public String Commentary { get; set; }

    }
}
