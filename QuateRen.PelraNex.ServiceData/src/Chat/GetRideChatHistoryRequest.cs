/*
 * Request for the chat history of the ride with this id.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Chat
{
    public class GetRideChatHistoryRequest : RequestBase
    {
        public long RideId { get; set; }
    }
}
