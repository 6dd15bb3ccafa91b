/*
 * Refuses payment for a ride at the given fare and position; IsCompareFareWithEstimatedBounds
 * requests the same estimate check that PayForRideRequest offers.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class RefusePaymentRequest : RequestBase
    {
        public long RideId { get; set; }
        public double Fare { get; set; }
        public bool IsCompareFareWithEstimatedBounds { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
