/*
 * Turns on, and later off, the lock screen behavior of the current MAUI activity: it shows over
 * the lock screen and turns the screen on, and below API 27 it also dismisses the keyguard. The
 * two methods work as a pair, and the remove method undoes what the add method set. Below API 27
 * window flags are used, while from 27 the Activity setters replace them. Both methods post their
 * work to the UI thread and do nothing when no activity is current.
 */
using QuateRen.PelraNex.Mobile.Common.Logging;
using Microsoft.Maui.ApplicationModel;
using Android.OS;

namespace QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Managers;

public static class WindowManager
{
    public static void AddDismissKeyguardAndShowWhenLockedAndTurnScreenOnFlags()
    {
        try
        {
            // Only exceptions thrown while posting are caught here. An exception inside the posted
            // lambda happens later on the UI thread, outside this try block.
            Platform.CurrentActivity?.RunOnUiThread(() =>
            {
                if ((int)Build.VERSION.SdkInt < 27)
                {
                    Platform.CurrentActivity?.Window?.AddFlags(Android.Views.WindowManagerFlags.ShowWhenLocked
                                                               | Android.Views.WindowManagerFlags.TurnScreenOn
                                                               | Android.Views.WindowManagerFlags.DismissKeyguard);
                }
                else
                {
                    Platform.CurrentActivity?.SetTurnScreenOn(true);
                    Platform.CurrentActivity?.SetShowWhenLocked(true);
                }
            });
        }
        catch (Exception e)
        {
            MobileLogger.Instance.LogException(e, $"{nameof(WindowManager)} at {nameof(AddDismissKeyguardAndShowWhenLockedAndTurnScreenOnFlags)}: Exception occured");
        }
    }

    public static void RemoveDismissKeyguardAndShowWhenLockedAndTurnScreenOnFlags()
    {
        try
        {
            Platform.CurrentActivity?.RunOnUiThread(() =>
            {
                // Uses the same mechanism as the add method for each API level, so the state that
                // was set is the state that gets cleared.
                if ((int)Build.VERSION.SdkInt < 27)
                {
                    Platform.CurrentActivity?.Window?.ClearFlags(Android.Views.WindowManagerFlags.ShowWhenLocked
                                                                 | Android.Views.WindowManagerFlags.TurnScreenOn
                                                                 | Android.Views.WindowManagerFlags.DismissKeyguard);
                }
                else
                {
                    Platform.CurrentActivity?.SetTurnScreenOn(false);
                    Platform.CurrentActivity?.SetShowWhenLocked(false);
                }
            });
        }
        catch (Exception e)
        {
            MobileLogger.Instance.LogException(e, $"{nameof(WindowManager)} at {nameof(RemoveDismissKeyguardAndShowWhenLockedAndTurnScreenOnFlags)}: Exception occured");
        }
    }
}
