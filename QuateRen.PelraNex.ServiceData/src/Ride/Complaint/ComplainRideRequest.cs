/*
 * Base ride complaint: ride serial number plus cause; the payment and invoice-modification
 * complaints extend it.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride.Complaint
{
    public class ComplainRideRequest : RequestBase
    {
        public string RideSerialNumber { get; set; }

        public RideComplaintCause ComplaintCause { get; set; }
    }
}
