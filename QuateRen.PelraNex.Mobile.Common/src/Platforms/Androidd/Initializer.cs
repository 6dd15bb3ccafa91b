/*
 * Static entry point whose only work is writing one debug line through MobileLogger;
 * PlatformSpecificFunctionsAndroid reaches it through LoadCommonPlatformSpecificProjectsToMemory.
 */
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Proxy;
using QuateRen.PelraNex.Mobile.Common.Providers;
using AndroidApp = Android.App.Application;
using AndroidSecure = Android.Provider.Settings.Secure;

namespace QuateRen.PelraNex.Mobile.Common.Platforms.Androidd
{
    public static class Initializer
    {
        public static void Initalize()
        {
            MobileLogger.Instance.LogDebug(nameof(Initializer), "Initializer initalize on Android");
        }
    }
}
