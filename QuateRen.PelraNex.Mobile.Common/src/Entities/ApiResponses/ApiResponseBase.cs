/*
 * Base result for API calls. It implements IPollFactoryResult, so responses can serve as polling
 * task results, and it starts unsuccessful until a caller sets Success. The technical chat history
 * response adds only its message list.
 */
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.ServiceData.DTOs.Chat;
using QuateRen.PelraNex.ServiceData.DTOs.TechnicalChat;
using System.Collections.Generic;

namespace QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses
{
    public class ApiResponseBase : IPollFactoryResult
    {
        public ApiResponseBase()
        {
            Success = false;
        }

        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
        public bool IsCommunicationError { get; set; }
    }

    public class GetTechnicalChatHistoryAPIResponse : ApiResponseBase
    {
        public List<TechnicalChatMessageInfo> ChatHistory { get; set; }
    }
}
