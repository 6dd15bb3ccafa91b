/*
 * Rating option defined per taxi brand, with a name and a numeric rating value.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Ride
{
    public class RideRatingOptionInfo
    {
        public long Id { get; set; }

        public virtual string OptionName { get; set; }

        public virtual double RatingValue { get; set; }

        public virtual long TaxiBrandId { get; set; }
    }
}
