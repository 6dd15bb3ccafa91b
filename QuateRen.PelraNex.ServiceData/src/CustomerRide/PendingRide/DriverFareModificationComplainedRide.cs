/*
 * Pending-ride entry holding driver details, original and new fares and a currency string, with no
 * complaint status field.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide
{
    public class DriverFareModificationComplainedRide : PendingRideBase
    {
        public DriverDetails Driver { set; get; }
        public double OriginalFare { set; get; }
        public double NewFare { set; get; }
        public string Currency { set; get; }
    }
}
