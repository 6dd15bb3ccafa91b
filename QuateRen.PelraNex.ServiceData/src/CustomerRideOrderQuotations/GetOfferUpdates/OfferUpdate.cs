/*
 * Trimmed offer: estimated seconds, a nullable driver ability id and an availability flag.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations.GetOfferUpdates
{
    public class OfferUpdate
    {
        public int EstimatedTimeInSec { get; set; }
        public long? DriverAbilityId { get; set; }
        public bool IsAvailable { get; set; }
    }
}
