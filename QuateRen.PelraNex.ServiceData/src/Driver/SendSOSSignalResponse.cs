/*
 * Adds no fields to ResponseBase for the SOS reply.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class SendSOSSignalResponse : ResponseBase
    {
    }
}
