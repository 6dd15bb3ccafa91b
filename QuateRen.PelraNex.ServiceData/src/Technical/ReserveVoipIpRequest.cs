/*
 * Adds a device id to the culture and brand from RequestBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Technical
{
    public class ReserveVoipIpRequest : RequestBase
    {
        public string DeviceId { get; set; }
    }
}
