/*
 * Keeps app-wide lifecycle state in static properties and relays background and resume
 * notifications to subscribers, writing a log entry and an audit entry for each.
 * OnApplicationStarted marks launch as foreground, and the two Fire methods mark each transition.
 * Each Fire method updates the foreground flag before raising its event, so handlers already see
 * the new state. RecreateViewsAsync rebuilds the saved modal stack on top of the saved root page
 * while the UI is blocked.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using QuateRen.PelraNex.Mobile.Common.Annotations;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using Microsoft.Maui.Controls;

namespace QuateRen.PelraNex.Mobile.Common.Managers
{
    /// <summary>
    /// Events to be implemented by the application to handle this case!
    /// </summary>
    public static class ApplicationLifeCycleManager
    {
        private const string AuditLogName = "Application life cycle manager";

        static ApplicationLifeCycleManager()
        {
        }

        public static event Action ApplicationSentToBackground;

        public static event Action ApplicationResumed;
        /// <summary>
        /// These three flags are only stored here; nothing in this class sets or reads them.
        /// </summary>
        [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)] public static bool IsAppInitialized { get; set; }

        [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)] public static bool IsAppLoaded { get; set; }

        [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)] public static bool IsApplicationTerminated { get; set; }

        /// <summary>
        /// False until OnApplicationStarted or FireApplicationResumedEvent runs, so
        /// IsApplicationAtBackground reports true before startup is marked.
        /// </summary>
        public static bool IsApplicationAtForeground { get; private set; }

        public static bool IsApplicationAtBackground => !IsApplicationAtForeground;

        public static void FireApplicationSentToBackgroundEvent()
        {
            MobileLogger.Instance.LogInfo(
                $"{nameof(ApplicationLifeCycleManager)}: {nameof(ApplicationSentToBackground)} event fired.");

            AuditLogger.Instance.LogAudit("Application sent to background", AuditLogName);

            IsApplicationAtForeground = false;

            // Null when nobody has subscribed. Subscribers run synchronously on the calling
            // thread.
            ApplicationSentToBackground?.Invoke();
        }

        public static void FireApplicationResumedEvent()
        {
            MobileLogger.Instance.LogInfo(
                $"{nameof(ApplicationLifeCycleManager)}: {nameof(ApplicationResumed)} event fired.");

            AuditLogger.Instance.LogAudit("Application resumed", AuditLogName);

            IsApplicationAtForeground = true;

            ApplicationResumed?.Invoke();
        }

        public static void OnApplicationStarted()
        {
            IsApplicationAtForeground = true;
        }

        /// <summary>
        /// Acts only when isApplicationTerminated is true: it blocks the UI on the main thread,
        /// pushes the saved modal pages again, and logs errors instead of throwing them. The
        /// finally block calls UnblockUserInterfaceAsync on every path, including when the flag is
        /// false.
        /// </summary>
        public static async Task RecreateViewsAsync(bool isApplicationTerminated)
        {
            try
            {
                if (isApplicationTerminated)
                {
                    await Device.InvokeOnMainThreadAsync(DialogHelper.BlockUserInterfaceAsync);

                    MobileLogger.Instance.LogInfo(
                        $"{nameof(ApplicationLifeCycleManager)} at {nameof(RecreateViewsAsync)}: " +
                        $"Method entered.");

                    await RecreateModalsAsync();

                    MobileLogger.Instance.LogInfo(
                        $"{nameof(ApplicationLifeCycleManager)} at {nameof(RecreateViewsAsync)}: " +
                        $"Method finished.");
                }
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, $"{nameof(ApplicationLifeCycleManager)} at {nameof(RecreateViewsAsync)}: Failed to pushing modal to the root page.");
            }
            finally
            {
                await Device.InvokeOnMainThreadAsync(DialogHelper.UnblockUserInterfaceAsync);
            }
        }

        /// <summary>
        /// Pushes each page of the saved modal stack onto the root page's navigation without
        /// animation. Each push is awaited in the stack's enumeration order, so the pages stack up
        /// in the order they are listed.
        /// </summary>
        private static async Task RecreateModalsAsync()
        {
            SavedViewModelNavigationState navigationState = ViewModelNavigation.SavedViewModelNavigationState;

            // With no root page there is nothing to push onto, so the saved modals are left as
            // they are.
            if (navigationState.RootPage == null)
            {
                MobileLogger.Instance.LogInfo($"{nameof(ApplicationLifeCycleManager)} at {nameof(RecreateModalsAsync)}: Root page is null.");
                return;
            }

            if (navigationState.ModalStack == null || !navigationState.ModalStack.Any())
            {
                // only the root page, the normal application
                // flow, so no need to re-create modal.

                MobileLogger.Instance.LogInfo($"{nameof(ApplicationLifeCycleManager)} at {nameof(RecreateModalsAsync)}: No modal page to push.");
                return;
            }

            foreach (var modalPage in navigationState.ModalStack)
            {
                modalPage.Parent =
                    null; // force to null or else push will crash (weird, I know, but the performance problem is described here: https://github.com/xamarin/Xamarin.Forms/issues/10395)

                // PushModalAsync is run on the main thread, and awaiting it before the next page
                // keeps the pushes in order.
                await Device.InvokeOnMainThreadAsync(() => navigationState.RootPage.Navigation.PushModalAsync(modalPage, false));
            }
        }
    }
}
