/*
 * Asks to log out the driver whose id is given in DriverId.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Logout
{
    public class LogoutDriverRequest : RequestBase
    {
        public long DriverId { get; set; }
    }
}
