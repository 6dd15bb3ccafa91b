/*
 * Data contract requesting SimplePay payment for a ride with ride id, amount and optional GPS
 * coordinates.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class PayWithSimplePayRequest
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
