/*
 * Describes the client platform: whether it is an app and a mobile device, and the app, platform
 * and browser versions.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
    [Serializable]
    public class PlatformInfo
    {

        public bool IsApp { get; set; }

        public string AppVersion { get; set; }

        public string PlatformVersion { get; set; }

        public bool IsMobileDevice { get; set; }

        public string BrowserVersion { get; set; }

    }
}
