using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.Common.Utilities;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.Customer;
using QuateRen.PelraNex.ServiceData.Enums;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride.Complaint
{
    /// <summary>
    /// Complaint disputing the charged amount; Fare carries the fare the customer claims.
    /// </summary>
    public class ComplainRidePaymentRequest : ComplainRideRequest
    {
        public double Fare { get; set; }
    }
}
