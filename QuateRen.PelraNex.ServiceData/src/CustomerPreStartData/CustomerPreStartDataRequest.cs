/*
 * Empty request message that carries only what RequestBase itself defines.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerPreStartData
{
    public class CustomerPreStartDataRequest : RequestBase
    {
    }
}
