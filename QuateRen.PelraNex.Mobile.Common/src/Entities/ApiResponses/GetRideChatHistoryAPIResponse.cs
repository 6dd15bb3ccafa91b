/*
 * API response carrying a ride's chat messages on top of the shared success and error fields; the
 * list is null until assigned.
 */
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.ServiceData.DTOs.Chat;
using QuateRen.PelraNex.ServiceData.DTOs.TechnicalChat;
using System.Collections.Generic;

namespace QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses
{
    public class GetRideChatHistoryAPIResponse : ApiResponseBase
    {
        public List<ChatMessageInfo> ChatMessages { get; set; }
    }
}
