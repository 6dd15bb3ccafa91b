/*
 * Pairs a PhoneNumber with a whole-number int share amount.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideFeeSharing
{
    public class RideFeeSharingData
    {
        public PhoneNumber PhoneNumber { set; get; }
        public int ShareAmount { get; set; }
    }
}
