using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;

namespace QuateRen.PelraNex.Mobile.Common.Managers
{
    /// <summary>
    /// Manages permission requests.
    /// </summary>
    public class PermissionPluginManager
    {
        /// <summary>
        /// Checks the status of specific permission, and if needed, requests it from the user.
        /// </summary>
        /// <typeparam name="TPermission">Permission to check.</typeparam>
        /// <param name="deniedPermissionInformationTranslationKey">Translation word to use for the message what happens, if the permission is denied.</param>
        /// <param name="showDeniedDialogOnFirstLaunch">Optional: whether to show alert or not when this is the first app run.</param>
        /// <returns>Status of the permission.</returns>
        public async Task<bool> RequestPermissionIfNeeded<TPermission>(string deniedPermissionInformationTranslationKey = null, bool showDeniedDialogOnFirstLaunch = false) where TPermission : Permissions.BasePermission, new()
        {
            // bug is present in Android too and not just with IOS!
            // https://github.com/xamarin/Xamarin.Forms/issues/14242
            var permissionStatus = await Permissions.CheckStatusAsync<TPermission>();

            // Anything other than Granted, including Unknown and Restricted, goes on to a request.
            if (permissionStatus != PermissionStatus.Granted)
            {
                // If Xamarin bug, should re-request permission
                // If previously denied, show explanation.
                if (permissionStatus == PermissionStatus.Denied)
                {
                    if (!string.IsNullOrWhiteSpace(deniedPermissionInformationTranslationKey))
                    {
                        // The iOS dialog is not awaited, so the method returns false while the
                        // alert may still be on screen.
                        if (DeviceInfo.Platform == DevicePlatform.iOS)
                        {
                            DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PermissionRequiredTitle"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(deniedPermissionInformationTranslationKey), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PermissionRequiredConfirm"), null);
                        }
                        else if (DeviceInfo.Platform == DevicePlatform.Android && (VersionTracking.IsFirstLaunchEver == false || showDeniedDialogOnFirstLaunch == true)) // does not apply for Android as it shows popup itself. On first launch, permission is very-very rare, that is user a installed Driver app, swith app to foreground, tried to login and it was really fast to deny permission right away too.
                        {
                            await DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PermissionRequiredTitle"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(deniedPermissionInformationTranslationKey), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PermissionRequiredConfirm"), null);
                        }
                    }

                    // at iOS we don't have a way to request denied permission once more
                    // you might want to give an alert message to the user to turn on the permission and open the settings app
                    if (DeviceInfo.Platform == DevicePlatform.iOS)
                    {
                        // iOS will not show the system prompt again after a denial, so requesting
                        // is pointless and false is returned.
                        return false;
                    }
                }

                // at Android it shows a popup immediately
                var finalStatus = await RequestAsync_Fixed<TPermission>();

                if (finalStatus == PermissionStatus.Granted)
                {
                    return true;
                }

                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Fixes the Permissions.RequestAsync bug on IOS 14.
        /// </summary>
        /// <typeparam name="TPermission">Permission to check.</typeparam>
        /// <returns>Returns the status of permission request.</returns>
        private async Task<PermissionStatus> RequestAsync_Fixed<TPermission>() where TPermission : Permissions.BasePermission, new()
        {
            //https://github.com/jamesmontemagno/MediaPlugin/issues/899
            if (DeviceInfo.Platform == DevicePlatform.iOS && DeviceInfo.Version.Major >= 14)
            {
                // Not awaited; the outcome is read by polling the status instead of from this
                // task.
                Permissions.RequestAsync<TPermission>(); // fire and forget on IOS 14
                PermissionStatus s;
                // Polls every 100 ms while the status is Unknown; if it stays Unknown the loop
                // never ends.
                while ((s = await Permissions.CheckStatusAsync<TPermission>()) == PermissionStatus.Unknown)
                {
                    await Task.Delay(100);
                }
                return s;
            }
            return await Permissions.RequestAsync<TPermission>();
        }

        /// <summary>
        /// Checks whether the checked permission is granted or denied.
        /// </summary>
        /// <typeparam name="TPermission">Permission to check.</typeparam>
        /// <returns>Return true, if the permission has been granted. False if the permission has been denied or undetermined yet (the user has not answered to the permission question).</returns>
        public async Task<bool> IsPermissionGranted<TPermission>() where TPermission : Permissions.BasePermission, new()
        {
            // Only checks; never shows a prompt or dialog.
            var permissionStatus = await Permissions.CheckStatusAsync<TPermission>();
            return permissionStatus == PermissionStatus.Granted;
        }
    }
}
