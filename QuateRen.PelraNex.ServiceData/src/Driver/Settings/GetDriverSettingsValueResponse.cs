/*
 * Returns three driver settings as integers: two distances in meters and one acceptance time in
 * seconds.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Settings
{
    public class GetDriverSettingsValueResponse : ResponseBase
    {
        public int DriverAlmostAtPickupInMeter { get; set; }

        public int RideAcceptRadiusInMeter { get; set; }

        public int RideAcceptanceTimeInSeconds { get; set; }
    }
}
