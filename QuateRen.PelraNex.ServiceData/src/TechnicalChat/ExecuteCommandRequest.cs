/*
 * Adds a command string to the culture and brand from RequestBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.TechnicalChat
{
    public class ExecuteCommandRequest : RequestBase
    {
        public string Command { get; set; }
    }
}
