/*
 * Request to refuse a B2B payment on a ride, carrying the amount plus latitude and longitude as
 * plain doubles.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
    public class B2BRefusePaymentRequest : RequestBase
    {
        public long RideId { get; set; }

        public double Amount { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
