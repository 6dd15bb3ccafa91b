/*
 * Request on the shared request base that carries a lost luggage record's id and the case state to
 * set when that record is closed.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;


namespace QuateRen.PelraNex.ServiceData.DTOs.LostLuggage
{
    public class CloseLostLuggageRequest : RequestBase
    {
        public long LostLuggageId { get; set; }
        public LostLuggageCaseStateDTO LostLuggageCase { get; set; }
    }
}
