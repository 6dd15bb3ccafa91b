/*
 * Checks and requests Android runtime permissions for the app's own permission enum.
 * GetAndroidPermissionType maps the supported values to manifest permission strings and throws for
 * any other value. HasRuntimePermission turns that exception, like any other, into a logged false.
 * RequestRuntimePermission shows a translated explanation dialog when Android says a rationale is
 * due. It then starts the system request and returns true without waiting for the user's answer,
 * so callers must check HasRuntimePermission again later to learn the outcome.
 */
using System;
using System.Threading.Tasks;
using Android;
using Android.Content;
using Android.Content.PM;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Exceptions;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using Microsoft.Maui.ApplicationModel;
using CollectionsGeneric = System.Collections.Generic;

namespace QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Services
{
    public class PermissionManagerAndroid : IPermissionManager
    {
        /// <summary>
        /// Enum values without a case here throw InvalidRuntimePermissionTypeException, so
        /// supporting a new permission needs a new case.
        /// </summary>
        private string GetAndroidPermissionType(CommonMobileEnumValues.RuntimePermissionType runtimePermissionType)
        {
            switch (runtimePermissionType)
            {
                case CommonMobileEnumValues.RuntimePermissionType.ForegroundServicePermission:
                    {
                        return Manifest.Permission.ForegroundService;
                    }
                case CommonMobileEnumValues.RuntimePermissionType.LocationAlwaysPermission:
                    {
                        return Manifest.Permission.AccessBackgroundLocation;
                    }
                case CommonMobileEnumValues.RuntimePermissionType.NotificationPermission:
                    {
                        return Manifest.Permission.PostNotifications;
                    }
                default:
                    {
                        throw new InvalidRuntimePermissionTypeException(runtimePermissionType);
                    }
            }
        }

        /// <summary>
        /// Completes synchronously because CheckSelfPermission answers immediately. An unmapped
        /// enum value gives false, since the mapping exception is caught.
        /// </summary>
        public async Task<bool> HasRuntimePermission(CommonMobileEnumValues.RuntimePermissionType runtimePermissionType)
        {
            try
            {
                string permission = GetAndroidPermissionType(runtimePermissionType);
                return ContextCompat.CheckSelfPermission(Platform.AppContext, permission) == Permission.Granted;
            }
            catch (Exception e)
            {
                MobileLogger.Instance.LogException(e, $"{nameof(PermissionManagerAndroid)} at {nameof(HasRuntimePermission)}: An exception occured when determinating the permission grant status.");
                return false;
            }
        }

        public async Task<bool> RequestPermissionIfNeeded(CommonMobileEnumValues.RuntimePermissionType runtimePermissionType)
        {
            // The || short-circuits, so a request starts only when the permission is not already
            // held. RequestRuntimePermission then checks it once more.
            return (await HasRuntimePermission(runtimePermissionType)) || (await RequestRuntimePermission(runtimePermissionType));
        }

        public async Task<bool> RequestRuntimePermission(CommonMobileEnumValues.RuntimePermissionType runtimePermissionType)
        {
            try
            {
                // ha már van engedélye ne kérjen újránem
                if (await HasRuntimePermission(runtimePermissionType) == true)
                {
                    // early exit
                    return true;
                }

                var permission = GetAndroidPermissionType(runtimePermissionType);
                // Android reports a rationale only after the user has denied the permission before
                // without choosing not to be asked again, so the dialog appears on retries. Its
                // $permissionName$ placeholder gets the enum member name, such as
                // NotificationPermission, not a translated label.
                if (ActivityCompat.ShouldShowRequestPermissionRationale(Platform.CurrentActivity, permission) == true)
                {
                    // with this when permission doesnt granted we will be show this dialog
                    await DialogHelper.DisplayAlertDialog(
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("Permission"),
                        TranslationManager.InstanceInIOCContainer.GetTranslationWithReplacedVariablesForCurrentCulture("PermissionNeeded", new CollectionsGeneric.List<CollectionsGeneric.KeyValuePair<string, string>>()
                        {
                            new System.Collections.Generic.KeyValuePair<string, string>("$permissionName$", runtimePermissionType.ToString()),
                        }));
                }
                // Only opens the system prompt. The answer arrives later in the activity's
                // permission callback under request code 500, and the method returns true whatever
                // the user chooses.
                ActivityCompat.RequestPermissions(Platform.CurrentActivity, new string[] { permission }, 500);
            }
            catch (Exception e)
            {
                MobileLogger.Instance.LogException(e, $"{nameof(PermissionManagerAndroid)} at {nameof(RequestRuntimePermission)}: An exception occured when requesting permission.");
                // Failures in the mapping, the dialog or the request all end here and yield false.
                return false;
            }
            return true;
        }
    }
}
