/*
 * Response that adds no fields of its own to those of the shared response base.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Map
{
    public class LogGPSPositionResponse : ResponseBase
    {
        public LogGPSPositionResponse()
        {
        }
    }
}
