/*
 * API response whose only addition to the shared success and error fields is the command's result
 * text.
 */
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.ServiceData.DTOs.Chat;
using QuateRen.PelraNex.ServiceData.DTOs.TechnicalChat;

namespace QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses
{
    public class ExecuteCommandAPIResponse : ApiResponseBase
    {
        public string CommandResult { get; set; }
    }
}
