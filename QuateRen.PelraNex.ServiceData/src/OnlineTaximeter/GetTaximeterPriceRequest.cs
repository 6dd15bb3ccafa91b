/*
 * Request on the shared request base for a ride's taximeter price, with an optional time stamp and
 * an optional last price.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System;


namespace QuateRen.PelraNex.ServiceData.DTOs.OnlineTaximeter
{
    public class GetTaximeterPriceRequest : RequestBase
    {
        public DateTime? TimestampUTC { get; set; }
        public long RideId { get; set; }
        public int? LastPrice { get; set; }
    }
}
