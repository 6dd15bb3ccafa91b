/*
 * Adds no fields to ResponseBase for the break state reply.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class SetBreakStateResponse : ResponseBase
    {
    }
}
