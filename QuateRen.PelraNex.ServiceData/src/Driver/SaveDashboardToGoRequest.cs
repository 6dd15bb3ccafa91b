/*
 * Sends DashboardToGo counts to be stored for the driver given by DriverID.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class SaveDashboardToGoRequest:RequestBase
    {
        public DashboardToGo DashboardToGo { get; set; }
        public long DriverID { get; set; }
    }
}
