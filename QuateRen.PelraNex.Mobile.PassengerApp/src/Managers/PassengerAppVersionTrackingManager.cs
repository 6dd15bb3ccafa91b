/*
 * Handles an installed app that is older than the required minimum. It shows a translated alert,
 * opens the download address in the external browser, and then exits the app whether or not those
 * steps succeeded. An exception from either the dialog or the browser launch is logged and
 * reported to the user in a second translated alert.
 */
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Managers
{
    /// <summary>
    /// Performs app version tracking.
    /// </summary>
    public class PassengerAppVersionTrackingManager : AppVersionTrackingManagerBase
    {
        /// <summary>
        /// Performs required actions when the current version of the app is lower than the minimum specified by the app version tracking configuration.
        /// </summary>
        /// <param name="appDownloadUrl">The URL of the new version.</param>
        protected override async Task OnCurrentVersionIsLowerThanMinimumAsync(string appDownloadUrl)
        {
            try
            {
                // The alert is awaited first, so the download page is only opened after this
                // dialog call completes.
                await DialogHelper.DisplayAlertDialog(
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("AppVersionTrackingManagerOldVersionTitle"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("AppVersionTrackingManagerOldVersionContent"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("AppVersionTrackingManagerOldVersionConfirm"),
                    null);

                // Browser.OpenAsync runs on the main thread, and External mode hands the address
                // to the system browser rather than an in-app view.
                await MainThread.InvokeOnMainThreadAsync(() => Browser.OpenAsync(appDownloadUrl, BrowserLaunchMode.External));
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, $"{nameof(PassengerAppVersionTrackingManager)} at {nameof(OnCurrentVersionIsLowerThanMinimumAsync)}: App update failed.");
                // The user gets a failure notice before the app closes.
                await DialogHelper.DisplayAlertDialog(
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("AppVersionTrackingManagerUpdateFailedTitle"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("AppVersionTrackingManagerUpdateFailedBody"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"),
                    null);
            }

            // This call sits after the try-catch, so the app exits on both the success path and
            // the failure path.
            Resolver.Resolve<DeviceManager>().ExitApplication();
        }
    }
}
