/*
 * Link row tying a ride rating to one chosen option, by both ids and the option object.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Ride
{
    public class SelectedRideRatingOptionInfo
    {
        public long Id { get; set; }

        public virtual long RideRatingId { get; set; }

        public virtual RideRatingOptionInfo RideRatingOption { get; set; }

        public virtual long RideRatingOptionId { get; set; }
    }
}
