/*
 * An empty request: it sends only the RequestBase fields when asking for rates.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class GetCurrentAndLastRatesRequest : RequestBase
    {
    }
}
