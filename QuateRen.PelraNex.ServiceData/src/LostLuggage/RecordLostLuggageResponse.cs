/*
 * Returns a long id for the recorded lost luggage entry.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.LostLuggage
{
    public class RecordLostLuggageResponse : ResponseBase
    {
        public long LostLostLuggageId { get; set; }
    }
}
