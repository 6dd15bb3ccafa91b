/*
 * Adds no fields to ResponseBase for the free state reply.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class SetFreeStateResponse : ResponseBase
    {
    }
}
