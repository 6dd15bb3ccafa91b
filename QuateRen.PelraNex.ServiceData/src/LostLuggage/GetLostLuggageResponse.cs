/*
 * Returns the number of lost luggage cases as an integer.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.LostLuggage
{
    public class GetLostLuggageResponse:ResponseBase
    {
        public int LostLuggageCount { get; set; }
    }
}
