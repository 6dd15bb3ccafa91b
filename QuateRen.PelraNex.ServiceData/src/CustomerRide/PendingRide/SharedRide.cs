/*
 * Pending-ride entry naming the share initiator by phone number and first and last name, with a
 * fare part and a currency string.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide
{
    public class SharedRide : PendingRideBase
    {
        public string ShareInitiaterPhoneNumber { set; get; }
        public string ShareInitiaterFirstName { get; set; }
        public string ShareInitiaterLastName { get; set; }
        public double FarePart { get; set; }
        public string Currency { get; set; }
    }
}
