/*
 * Returned after boarding, with the destination address and the payment method set for the ride.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class BoardCustomerResponse : ResponseBase
    {
        public Address AddressTo { get; set; }
        public PaymentType PaymentMethod { get; set; }
    }
}
