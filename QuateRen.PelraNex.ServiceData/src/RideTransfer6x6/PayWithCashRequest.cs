/*
 * Data contract recording cash payment for a ride: ride id, amount and optional GPS coordinates,
 * the same fields as PayWithSimplePayRequest.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class PayWithCashRequest
    {
        [DataMember]
        public long RideId { get; set; }
        [DataMember]
        public double Amount { get; set; }
        [DataMember]
        public double? GpsLatitude { get; set; }
        [DataMember]
        public double? GpsLongitude { get; set; }
    }
}
