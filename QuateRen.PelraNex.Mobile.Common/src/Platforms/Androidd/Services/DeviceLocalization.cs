/*
 * Reports the device language by reading the default Java locale's language code, for example
 * "en".
 */
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using Java.Util;

namespace QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Services
{
    public class DeviceLocalization : IDeviceLocalization
    {
        public string GetLanguage()
        {
            return Java.Util.Locale.Default.Language;
        }
    }
}
