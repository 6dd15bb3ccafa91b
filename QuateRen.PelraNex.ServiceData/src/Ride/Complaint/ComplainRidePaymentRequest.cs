/*
 * Ride payment complaint: the base complaint's ride serial number and cause plus a Fare value.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.Customer;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride.Complaint
{
    public class ComplainRidePaymentRequest : ComplainRideRequest
    {
        public double Fare { get; set; }
    }
}
