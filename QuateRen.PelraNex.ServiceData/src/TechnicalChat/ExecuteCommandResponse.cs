/*
 * Adds the command's result text to the success flag and message from ResponseBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.TechnicalChat
{
    public class ExecuteCommandResponse : ResponseBase
    {
        public string CommandResult { get; set; }
    }
}
