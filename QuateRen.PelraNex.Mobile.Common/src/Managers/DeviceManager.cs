using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Logging;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

namespace QuateRen.PelraNex.Mobile.Common.Managers
{
    /// <summary>
    /// Handles the tasks which can be called on the device.
    /// </summary>
    public class DeviceManager
    {
        /// <summary>
        /// Gets the unique device id.
        /// </summary>
        /// <returns>Unique device id.</returns>
        public string GetUniqueDeviceID()
        {
            // The platform implementation is resolved on every call rather than held.
            return DependencyService.Get<IPlatformSpecificFunctions>().GetDeviceUniqueIdentifier();
        }

        /// <summary>
        /// Closes the soft keyboard, if it is opened.
        /// </summary>
        public void CloseSoftKeyboard()
        {
            DependencyService.Get<IPlatformSpecificFunctions>().CloseSoftKeyboard();
        }

        /// <summary>
        /// Calls the app to close.
        /// </summary>
        public void ExitApplication()
        {
            MobileLogger.Instance.LogInfo($"Application is shutting down by programmatically @ {DateTime.Now}");
            // The flag is set before the platform exit call, so anything that reads it while the
            // app is going down already sees the app as terminated.
            ApplicationLifeCycleManager.IsApplicationTerminated = true;

            DependencyService.Get<IPlatformSpecificFunctions>().ExitApplication();
        }

        /// <summary>
        /// Starts power management, to turn screen off when phone goes adjacent to ear.
        /// </summary>
        public void AcquireProximitySensorScreenOff()
        {
            MobileLogger.Instance.LogInfo($"DeviceManager at AcquireProximitySensorScreenOff: Setting on when an object is close to the proximity sensor, the screen will turn off.");

            // Queued to the main thread, so the call returns before the sensor setting has changed
            // and from any thread.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                DependencyService.Get<IPlatformSpecificFunctions>().AcquireProximitySensorScreenOff();
            });
        }

        /// <summary>
        /// Releases power management, to turn off screen off when phone goes adjacent to ear.
        /// </summary>
        public void ReleaseProximitySensorScreenOff()
        {
            MobileLogger.Instance.LogInfo($"DeviceManager at ReleaseProximitySensorScreenOff: Setting off when an object is close to the proximity sensor, the screen will turn off.");

            // Also queued; an acquire and a release issued from the main thread run in the order
            // they were queued.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                DependencyService.Get<IPlatformSpecificFunctions>().ReleaseProximitySensorScreenOff();
            });
        }

        /// <summary>
        /// Acquires the <c>PROXIMITY_SCREEN_OFF_WAKELOCK</c>.
        /// </summary>
        public void AcquireWakeLock()
        {
            // Queued like the sensor calls; the lock is not held yet when this method returns.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                DependencyService.Get<IPlatformSpecificFunctions>().AcquireWakeLock();
            });
        }

        /// <summary>
        /// Releases the <c>PROXIMITY_SCREEN_OFF_WAKELOCK</c>.
        /// </summary>
        public void ReleaseWakeLock()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                DependencyService.Get<IPlatformSpecificFunctions>().ReleaseWakeLock();
            });
        }
    }
}
