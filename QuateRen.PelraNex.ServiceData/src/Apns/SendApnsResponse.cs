/*
 * Empty ResponseBase subclass, so the send outcome lives only in inherited members.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Apns
{
    public class SendApnsResponse : ResponseBase
    {
    }
}
