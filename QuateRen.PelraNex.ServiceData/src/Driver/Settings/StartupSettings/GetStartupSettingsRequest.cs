/*
 * Sends the device's latitude and longitude when asking for startup settings.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Settings.StartupSettings
{
    public class GetStartupSettingsRequest : RequestBase
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
