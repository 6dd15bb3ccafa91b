/*
 * Request carrying a driver id and the new average rating as a double.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class UpdateAverageRatingRequest
    {
        [DataMember]
        public long DriverId { get; set; }
        [DataMember]
        public double AverageRating { get; set; }
    }
}
