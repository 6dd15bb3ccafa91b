/*
 * Adds the chat history, as a list of TechnicalChatMessageInfo, to ResponseBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.TechnicalChat
{
    public class GetTechnicalChatHistoryResponse : ResponseBase
    {
        public List<TechnicalChatMessageInfo> ChatHistory { get; set; }
    }
}
