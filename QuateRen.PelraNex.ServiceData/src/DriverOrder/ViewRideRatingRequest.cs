/*
 * Names the ride whose rating was viewed; RecentRideInfo.RatingViewedTime holds the matching time.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class ViewRideRatingRequest : RequestBase
    {
        public long RideId { get; set; }
    }
}
