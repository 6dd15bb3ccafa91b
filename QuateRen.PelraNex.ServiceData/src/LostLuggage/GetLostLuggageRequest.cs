/*
 * Sends only the RequestBase fields when asking for lost luggage.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.LostLuggage
{
    public class GetLostLuggageRequest : RequestBase
    {
    }
}
