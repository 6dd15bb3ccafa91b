using QuateRen.PelraNex.ServiceData.DTOs.Penalty;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.PenaltyReview
{
    /// <summary>
    /// This adds the ride, driver, brand and area for reviewing a penalty for a refused ride.
    /// </summary>
    public class ReviewRefusedRidePenaltyRequest : ReviewPenaltyRequest
    {
        public long RideId { get; set; }
        /// <summary>
        /// Benyújtó sofőr
        /// </summary>
        public long DriverId { get; set; }
        /// <summary>
        /// Call center (teleray), amelyen a büntetés le lett ütve.
        /// </summary>
        public long TaxiBrandId { get; set; }
        /// <summary>
        /// Üzemeltetési terület, amelyen a büntetés le lett ütve.
        /// </summary>
        public long ServiceAreaId { get; set; }
    }

    public class ReviewRefusedRidePenaltyResponse : ReviewPenaltyResponse
    {
        public int OriginalDistanceInMeters { get; set; }
        public int RecalculatedDistanceInMeters { get; set; }

        /// <summary>
        /// The result is round(100 * (Recalculated / Original - 1)), an integer percent. For
        /// example, original 1000 m and recalculated 1200 m give 20, while 800 m gives -20.
        /// </summary>
        public int DistanceInMetersPercentage
        {
            get
            {
                // 0 eset
                if (RecalculatedDistanceInMeters == OriginalDistanceInMeters)
                {
                    return 0;
                }

                // Zero original distance: the change is unbounded, so saturate to the int range
                if (OriginalDistanceInMeters == 0)
                {
                    return RecalculatedDistanceInMeters > 0 ? int.MaxValue : int.MinValue;
                }

                // + / - eset
                double val = (double)RecalculatedDistanceInMeters / (double)OriginalDistanceInMeters;
                // Both branches compute val - 1. The split only shows the sign of the change.
                if (val < 1)
                {
                    // - eset
                    val = (-1) * (1 - val);
                }
                else if (val > 1)
                {
                    // + eset
                    --val;
                }

                // Százalékos formára alakítás után eredmény mint integer érték
                return (int)Math.Round(100 * val);
            }
        }
        /// <summary>
        /// The percentage above is compared against this value.
        /// </summary>
        public int DistanceInMetersPercentageThreshold { get; set; }
    }
}
