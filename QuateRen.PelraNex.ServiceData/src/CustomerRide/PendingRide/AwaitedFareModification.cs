/*
 * Pending-ride entry adding driver details, original and new fare amounts, and a fare modification
 * state to PendingRideBase.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide
{
    public class AwaitedFareModification : PendingRideBase
    {
        public DriverDetails Driver { get; set; }
        public double OriginalFare { get; set; }
        public double NewFare { get; set; }
        public AwaitedFareModificationState FareModificationState { get; set; }
    }
}
