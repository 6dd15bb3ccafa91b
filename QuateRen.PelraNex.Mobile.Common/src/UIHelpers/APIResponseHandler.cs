/*
 * Turns an API response into a success flag for callers, reporting failures to the user in one of
 * three ways: a modal alert, nothing at all, or a toast. A null response counts as a communication
 * failure and a response whose Success is false as a server-side failure. The dialog and silent
 * variants treat only responses passing both checks as successful and write them to the debug log.
 * The dialog variant keeps a flag in the runtime cache so that only one communication alert is
 * open at a time.
 */
using QuateRen.PelraNex.Mobile.Common.Cache;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Logging;
using Microsoft.Maui.Controls;

namespace QuateRen.PelraNex.Mobile.Common.UIHelpers
{
    public static class APIResponseHandler
    {
        private const string TAG = "APIResponseHandler";

        /// <summary>
        /// Verifies API call success and if any fails, displays an alert dialog
        /// </summary>
        /// <param name="response"></param>
        /// <returns>Returns TRUE if the response was successful</returns>
        public static async Task<bool> HandleApiResponse(ApiResponseBase response)
        {
            //Common communication error
            if (response == null)
            {                
                // The runtime cache comes from the container and holds the flag that suppresses
                // repeated communication alerts, keyed by the enum member's name.
                var rCacheInstance = Resolver.Resolve<RuntimeCache>();

                /// check if we already displayed the dialog, if so dont't display it again.
                if (rCacheInstance.GetBoolValueSafe(CommonMobileEnumValues.CommonRuntimeCacheKeys.CommunicationAlertDialogAlreadyDisplayed.ToString(), false))
                {
                    MobileLogger.Instance.LogDebug(TAG,"Don't need to display the communication alert dialog, beacause it has been already displayed.");
                    return false;
                }

                // The flag is set before awaiting the dialog, so any call that reaches this branch
                // while the alert is still open returns false without opening a second one.
                rCacheInstance.AddValueToCache(CommonMobileEnumValues.CommonRuntimeCacheKeys.CommunicationAlertDialogAlreadyDisplayed.ToString(), true);

                await DialogHelper.DisplayAlertDialog(
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageCommunicationErrorHeaderText"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageCommunicationErrorBody"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"),
                    null);

                // The flag is cleared only after the user dismisses the alert, so the next
                // communication failure shows the dialog again; if DisplayAlertDialog throws, the
                // flag stays set.
                rCacheInstance.AddValueToCache(CommonMobileEnumValues.CommonRuntimeCacheKeys.CommunicationAlertDialogAlreadyDisplayed.ToString(), false);

                return false;
            }


            //Common communication success, but any fail on server
            if (!response.Success)
            {
                // Server-reported failures get an alert every time, with the server's own
                // ErrorMessage as the body and no suppression of repeats.
                await DialogHelper.DisplayAlertDialog(
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageExecutionFailedHeaderText"),
                    response.ErrorMessage,
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"),
                    null);

                return false;
            }

            MobileLogger.Instance.LogDebug(TAG, response == null ? "null" : response.ToDebugString());

            return true;
        }
        
        /// <summary>
        /// Verifies API call success
        /// </summary>
        /// <param name="response"></param>
        /// <returns>Returns TRUE if system managed successful response</returns>
        public static bool HandleApiResponseWithoutUserDialog(this ApiResponseBase response)
        {
            //Common communication error
            if (response == null)
            {
                // Same two checks as HandleApiResponse but with no UI, so a null response and a
                // failed one both give false and callers cannot tell them apart.
                return false;
            }


            //Common communication success, but any fail on server
            if (!response.Success)
            {
                return false;
            }

            MobileLogger.Instance.LogDebug(TAG, response == null ? "null" : response.ToDebugString());

            return true;
        }

        /// <summary>
        /// Unlike the other two methods, this one shows any non-blank ErrorMessage as a toast
        /// whatever Success is, then returns Success itself; a successful response carrying a
        /// message still shows the toast and returns true.
        /// </summary>
        public static bool HandleApiResponseWithToast(ApiResponseBase? response)
        {
            //Common communication error
            if (response == null)
            {
                return false;
            }

            if (!string.IsNullOrWhiteSpace(response.ErrorMessage))
            {
                // The toast displayer is looked up through DependencyService on each call.
                DependencyService.Get<IToastDisplayer>().DisplayLong(response.ErrorMessage);
            }

            return response.Success;
        }
    }
}
