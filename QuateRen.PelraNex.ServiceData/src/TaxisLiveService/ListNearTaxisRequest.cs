/*
 * Request with a from-position, a maximum distance, a timestamp and a brand id, used to list taxis
 * near that position.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class ListNearTaxisRequest
    {
        [DataMember]
        public double LatitudeFrom { get; set; }

        [DataMember]
        public double LongitudeFrom { get; set; }

        [DataMember]
        public double MaximumTaxiDistance { get; set; }

        /// <summary>
        /// Unlike the other requests here, this Timestamp is an int, not a DateTime.
        /// </summary>
        [DataMember]
        public int Timestamp { get; set; }

        [DataMember]
        public long BrandId { get; set; }
    }
}
