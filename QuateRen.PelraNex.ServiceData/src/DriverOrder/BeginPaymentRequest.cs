/*
 * Asks to start payment for a ride, stamped with the time the payment began.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class BeginPaymentRequest : RequestBase
    {
        public long RideId { get; set; }
        public DateTime PaymentTime { get; set; }
    }
}
