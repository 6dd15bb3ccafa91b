/*
 * Sends only the RequestBase fields when asking for dashboard ride counts.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class GetDashboardToGoRequest: RequestBase
    {
    }
}
