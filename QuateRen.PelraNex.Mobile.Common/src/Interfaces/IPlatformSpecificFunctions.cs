/*
 * Platform services behind one interface. It returns the device identifier, app version, build
 * number and OS version as strings, and offers void actions, including paired acquire and release
 * calls for the wake lock and proximity screen-off.
 */
namespace QuateRen.PelraNex.Mobile.Common.Interfaces
{
    public interface IPlatformSpecificFunctions
    {
        string GetDeviceUniqueIdentifier();

        string GetAppVersionNumber();

        string GetAppBuildNumber();

        string GetOSVersion();


        void CloseSoftKeyboard();

        void ExitApplication();

        void LoadCommonPlatformSpecificProjectsToMemory();

        void AcquireWakeLock();

        void ReleaseWakeLock();

        void LogApplicationSignKeyHash();

        void AcquireProximitySensorScreenOff();

        void ReleaseProximitySensorScreenOff();
    }
}
