/*
 * Pending-ride entry carrying driver details, original and new fares, a currency string and a
 * RideComplaintStatus for the complaint.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Ride.Complaint;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide
{
    public class CustomerFareModificationComplainedRide : PendingRideBase
    {
        public DriverDetails Driver { get; set; }
        public double OriginalFare { set; get; }
        public double NewFare { set; get; }
        public string Currency { set; get; }
        public RideComplaintStatus ComplaintStatus { set; get; }
    }
}
