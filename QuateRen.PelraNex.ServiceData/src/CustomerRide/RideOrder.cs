/*
 * Ride order with addresses as plain strings and separate latitude and longitude doubles, unlike
 * the Address objects in RideOrderRequest; it also carries demand signs, a comment and the payment
 * method.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide
{
    public class RideOrder
    {
        public string AddressFrom { get; set; }

        public string AddressTo { get; set; }

        public string DemandSigns { get; set; }

        public string Comment { get; set; }

        public PaymentType PaymentMethod { get; set; }

        public double FromGPSLatitude { get; set; }

        public double FromGPSLongitude { get; set; }

        public double ToGPSLatitude { get; set; }

        public double ToGPSLongitude { get; set; }

    }
}
