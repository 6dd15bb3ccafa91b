/*
 * Sends only the RequestBase fields when asking for a driver's state.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class GetDriverStateRequest : RequestBase
    {
    }
}
