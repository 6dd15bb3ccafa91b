/*
 * Chat history of a ride as a list of ChatMessageInfo entries.
 */
using System.Collections.Generic;
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Chat
{
    public class GetRideChatHistoryResponse : ResponseBase
    {
        public List<ChatMessageInfo> ChatMessages { get; set; }
    }
}
