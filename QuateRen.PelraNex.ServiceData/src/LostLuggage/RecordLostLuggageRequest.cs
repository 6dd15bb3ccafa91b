/*
 * Names the ride to record lost luggage for, by its id.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.LostLuggage
{
    public class RecordLostLuggageRequest : RequestBase
    {
        public long RideId { get; set; }
    }
}
