/*
 * One lost luggage case: the customer and ride ids, the case state, and a nullable close time.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.LostLuggage
{
    public class LostLuggageCaseData
    {
        public long CustomerId { get; set; }
        public long RideId { get; set; }
        public LostLuggageCaseStateDTO LostLuggageCaseState { get; set; }
        public DateTime? ClosedTime { get; set; }
    }
}
