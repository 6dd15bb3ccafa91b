/*
 * Returns the DashboardToGo counts together with the id of the driver they belong to.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class GetDashboardToGoResponse:ResponseBase
    {
        public DashboardToGo DashboardToGo { get; set; }
        public long DriverID { get; set; }
    }
}
