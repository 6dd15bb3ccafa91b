/*
 * Pending-ride entry describing a fare change by ride serial number, driver details, and the
 * original and new fares.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide
{
    public  class DriverFareModification : PendingRideBase
    {
        public string RideSerialNumber { set; get; }
        public DriverDetails Driver { set; get; }
        public double OriginalFare { set; get; }
        public double NewFare { set; get; }
    }
}
