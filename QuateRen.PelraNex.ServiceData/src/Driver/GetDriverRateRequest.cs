/*
 * An empty request: it sends only the RequestBase fields to get a rate.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class GetDriverRateRequest : RequestBase
    {
    }
}
