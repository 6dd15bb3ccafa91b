/*
 * Records which driver logged out and at what time.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Call6x6
{
    public class DriverLogoutData
    {
        public long DriverId { get; set; }

        public DateTime LogoutTime { get; set; }
    }
}
