/*
 * Reads the platform's version tracking data to log launch history, detect an app update and gate
 * startup on a minimum build number. The current build string is cached on its first successful
 * read and is used both in log text and in the numeric minimum check.
 * PerformUpdateSeedIfApplicationUpdated passes the previous and current build to a caller's
 * action. CheckVersionIsHigherThanMinimumAsync passes a too-old build to the subclass through
 * OnCurrentVersionIsLowerThanMinimumAsync. Most failures are logged and swallowed; only a failing
 * subclass handler surfaces, wrapped in AppUpdateFailedException.
 */
using System;
using System.Threading.Tasks;
using QuateRen.PelraNex.Mobile.Common.Exceptions;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Logging;
using Microsoft.Maui.ApplicationModel;

namespace QuateRen.PelraNex.Mobile.Common.Managers
{
    public abstract class AppVersionTrackingManagerBase : IAppVersionTrackingManager
    {
        /// <summary>
        /// Cache of VersionTracking.CurrentBuild; it stays null until a read returns a non-null
        /// value.
        /// </summary>
        private string _currentVersionCode;

        public string CurrentVersionCode
        {
            get
            {
                try
                {
                    // The platform value is read only while the cache is null. If the read throws,
                    // the fallback below is returned and nothing is cached, so the next call tries
                    // again.
                    _currentVersionCode = _currentVersionCode ?? VersionTracking.CurrentBuild;
                    return _currentVersionCode;
                }
                catch (Exception)
                {
                    // This fallback has no digits, so the minimum check parses it as 0 and treats
                    // the app as older than any positive minimum.
                    return "UNKNOWN_VERSION_NUMBER";
                }
            }
        }

        /// <summary>
        /// Records this launch with VersionTracking and logs the whole launch history; an exception
        /// is logged and not rethrown, so startup goes on.
        /// </summary>
        public void Initalize()
        {
            try
            {
                VersionTracking.Track();

                MobileLogger.Instance.LogInfo(
                    $"{nameof(AppVersionTrackingManagerBase)} at {nameof(Initalize)}: Version tracking initalized. IsFirstLaunchEver: {VersionTracking.IsFirstLaunchEver}, IsFirstLaunchForCurrentVersion: {VersionTracking.IsFirstLaunchForCurrentVersion}, IsFirstLaunchForCurrentBuild: {VersionTracking.IsFirstLaunchForCurrentBuild}, CurrentVersion: {VersionTracking.CurrentVersion}, CurrentBuild: {CurrentVersionCode}, PreviousVersion: {VersionTracking.PreviousVersion}, PreviousBuild: {VersionTracking.PreviousBuild}, FirstInstalledVersion: {VersionTracking.FirstInstalledVersion}, FirstInstalledBuild: {VersionTracking.FirstInstalledBuild}, VersionHistory: {VersionTracking.VersionHistory.ToDebugString()}, BuildHistory: {VersionTracking.BuildHistory.ToDebugString()}");
            }
            catch (Exception e)
            {
                MobileLogger.Instance.LogException(e, $"{nameof(AppVersionTrackingManagerBase)} at {nameof(Initalize)}: Could not Initalize, exception occured");
            }
        }

        /// <summary>
        /// Runs applicationUpdatedAction with (previous build, current build) on the first launch
        /// of a build that replaced an earlier one. Exceptions from the checks or the action are
        /// logged and swallowed.
        /// </summary>
        public void PerformUpdateSeedIfApplicationUpdated(Action<string, string> applicationUpdatedAction)
        {
            try
            {
                // Example: build 41 was installed and 42 is now on its first launch, so "41"
                // differs from "42" and the action runs. On a fresh install PreviousBuild is null,
                // so nothing runs.
                if (VersionTracking.IsFirstLaunchForCurrentBuild && VersionTracking.PreviousBuild != null &&
                    VersionTracking.PreviousBuild != CurrentVersionCode)
                {
                    MobileLogger.Instance.LogInfo(
                        $"{nameof(AppVersionTrackingManagerBase)} at {nameof(PerformUpdateSeedIfApplicationUpdated)}: The application has been updated to {CurrentVersionCode} from {VersionTracking.PreviousBuild}. Invoking {nameof(applicationUpdatedAction)}");

                    if (applicationUpdatedAction == null)
                    {
                        MobileLogger.Instance.LogWarning(
                            $"{nameof(AppVersionTrackingManagerBase)} at {nameof(PerformUpdateSeedIfApplicationUpdated)}: The applicationUpdatedAction was null!");
                    }
                    else
                    {
                        applicationUpdatedAction.Invoke(VersionTracking.PreviousBuild, CurrentVersionCode);
                    }
                }
            }
            catch (Exception t)
            {
                MobileLogger.Instance.LogException(t,
                    $"{nameof(AppVersionTrackingManagerBase)} at {nameof(PerformUpdateSeedIfApplicationUpdated)}: Could not handle application update, exception occured");
            }
        }

        public Task<bool> CheckVersionIsHigherThanMinimumAsync(int minimumVersion)
        {
            return CheckVersionIsHigherThanMinimumAsync(minimumVersion, null);
        }

        /// <summary>
        /// Returns true when the current build, read as an integer, is at least minimumVersion.
        /// Otherwise the subclass handler runs and false is returned; if the handler throws,
        /// AppUpdateFailedException reaches the caller.
        /// </summary>
        public async Task<bool> CheckVersionIsHigherThanMinimumAsync(int minimumVersion, string appDownloadUrl)
        {
            try
            {
                MobileLogger.Instance.LogInfo(
                    $"{nameof(AppVersionTrackingManagerBase)} at {nameof(CheckVersionIsHigherThanMinimumAsync)}: Checking minimum version requirement for app run. Minimum version: {minimumVersion}, Current: {CurrentVersionCode}");

                var currentVersionCode = -1;
                // Dots are dropped before parsing, so "1.2.3" becomes 123. When parsing fails,
                // TryParse sets the value to 0, not -1.
                int.TryParse(CurrentVersionCode.Replace(".", string.Empty), out currentVersionCode);

                // Example: minimum 124 against "1.2.3" gives 123 < 124, so the handler runs;
                // "1.2.4" gives 124, which passes.
                if (currentVersionCode < minimumVersion)
                {
                    MobileLogger.Instance.LogInfo(
                        $"{nameof(AppVersionTrackingManagerBase)} at {nameof(CheckVersionIsHigherThanMinimumAsync)}: " +
                        $"Minimum version: {minimumVersion} is higher than Current: {CurrentVersionCode}!");

                    try
                    {
                        await OnCurrentVersionIsLowerThanMinimumAsync(appDownloadUrl);
                    }
                    catch (Exception exception)
                    {
                        MobileLogger.Instance.LogException(exception,
                            $"{nameof(AppVersionTrackingManagerBase)} at {nameof(CheckVersionIsHigherThanMinimumAsync)}: updating app has failed.");

                        throw new AppUpdateFailedException(
                            $"Application update failed. {nameof(currentVersionCode)}={currentVersionCode}, {nameof(minimumVersion)}={minimumVersion}",
                            exception);
                    }

                    return false;
                }

                return true;
            }
            catch (AppUpdateFailedException)
            {
                // Rethrown ahead of the general catch so that a failed update is not turned into a
                // pass.
                throw;
            }
            catch (Exception e)
            {
                // Any other failure is logged only, for example a null build string that makes
                // Replace throw.
                MobileLogger.Instance.LogException(e,
                    $"{nameof(AppVersionTrackingManagerBase)} at {nameof(CheckVersionIsHigherThanMinimumAsync)}: Could not check minimum version, exception occured");
                // allow to let user in, we dont wanna avoid users not logging in in case of error.
                return true;
            }
        }

        protected abstract Task OnCurrentVersionIsLowerThanMinimumAsync(string appDownloadUrl);
    }
}
