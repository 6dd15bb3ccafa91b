/*
 * Returns a driver's QuickSettings together with that driver's id.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class GetQuickSettingsResponse:ResponseBase
    {
        public QuickSettings QuickSettings { get; set; }
        public long DriverId { get; set; }
    }
}
