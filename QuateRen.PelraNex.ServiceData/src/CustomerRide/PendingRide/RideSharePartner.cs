/*
 * One partner in a ride share: phone number, full name and RideShareReaction.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide
{
    public class RideSharePartner
    {
        public string PhoneNumber { set; get; }
        public string FullName { set; get; }
        public RideShareReaction Reaction { set; get; }
    }
}
