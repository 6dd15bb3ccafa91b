/*
 * Sends only the RequestBase fields when asking for the driver URLs.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class GetDriverUrlsRequest : RequestBase
    {
    }
}
