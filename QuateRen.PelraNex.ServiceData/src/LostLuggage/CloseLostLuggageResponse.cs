/*
 * Adds no fields to ResponseBase for the close lost luggage reply.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.LostLuggage
{
    public class CloseLostLuggageResponse : ResponseBase
    {
    }
}
