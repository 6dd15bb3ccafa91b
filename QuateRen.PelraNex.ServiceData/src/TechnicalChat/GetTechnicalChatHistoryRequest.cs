/*
 * Adds nothing to RequestBase, so culture and brand are its only inputs.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.TechnicalChat
{
    public class GetTechnicalChatHistoryRequest : RequestBase
    {
    }
}
