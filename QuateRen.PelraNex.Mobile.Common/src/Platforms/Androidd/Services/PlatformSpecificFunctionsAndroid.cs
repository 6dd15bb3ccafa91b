/*
 * Android implementations of device-level operations for shared code. Most of them go through
 * MAUI's Platform.CurrentActivity or Platform.AppContext, so they need a running app and, for
 * window and wake-lock work, a current activity. The proximity wake lock is the only state the
 * class keeps. Its acquire and release methods share one lock object, so at most one such wake
 * lock is held at a time.
 */
using System;
using System.Security.Cryptography;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using AndroidX.Core.Content;
using QuateRen.PelraNex.Mobile.Common.Cache;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using Java.Security;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using AndroidOS = Android.OS;
using AndroidPM = Android.Content.PM;
using JavaSecurity = Java.Security;

namespace QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Services
{
    public class PlatformSpecificFunctionsAndroid : IPlatformSpecificFunctions
    {
        public void CloseSoftKeyboard()
        {
            try
            {
                var activity = Platform.CurrentActivity;
                var view = Platform.AppContext.GetSystemService(Context.InputMethodService) as InputMethodManager;
                // The input manager hides the keyboard and the activity supplies its focused
                // window. When nothing has focus, the token is null and is passed on as is.
                if (view != null && activity != null)
                {
                    var token = activity.CurrentFocus?.WindowToken;
                    view.HideSoftInputFromWindow(token, HideSoftInputFlags.None);
                    activity.Window.DecorView.ClearFocus();
                }
            }
            catch (Exception e)
            {
                MobileLogger.Instance.LogException(e, $"{nameof(PlatformSpecificFunctionsAndroid)} at {nameof(CloseSoftKeyboard)}: Exception occured.");
            }
        }

        public void ExitApplication()
        {
            // FinishAndRemoveTask exists only from Lollipop (API 21). On older versions the
            // process exit below still ends the app.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                Platform.CurrentActivity.FinishAndRemoveTask();
            }
            // Ends the whole process with status 0, so nothing after this call runs.
            Java.Lang.JavaSystem.Exit(0);
        }

        public string GetAppBuildNumber()
        {
            try
            {
                var context = Platform.AppContext;
                // VersionCode is the integer build number, returned as a decimal string. Any
                // failure, such as the package lookup throwing, returns null instead.
                var build = context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionCode;
                return build.ToString();
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public string GetAppVersionNumber()
        {
            try
            {
                var context = Platform.AppContext;
                return context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public string GetDeviceUniqueIdentifier()
        {
            // Reads the ANDROID_ID secure setting, a hexadecimal string.
            return Settings.Secure.GetString(Platform.AppContext.ContentResolver, Settings.Secure.AndroidId);
        }

        public string GetOSVersion()
        {
            // Combines the MAUI platform name with the Android release string, for example
            // "Android 13".
            return $"{Device.RuntimePlatform} {Build.VERSION.Release}";
        }

        public void LoadCommonPlatformSpecificProjectsToMemory()
        {
            Platforms.Androidd.Initializer.Initalize();
        }

        public void AcquireWakeLock()
        {
            // Stops the screen from timing out only while this activity's window is visible.
            // ReleaseWakeLock clears the same flag.
            Platform.CurrentActivity.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
        }

        public void ReleaseWakeLock()
        {
            Platform.CurrentActivity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
        }

        public void LogApplicationSignKeyHash()
        {
            try
            {
                var signatures = Platform.AppContext.PackageManager
                       .GetPackageInfo(Platform.AppContext.PackageName, PackageInfoFlags.Signatures)
                       .Signatures;

                foreach (var signature in signatures)
                {
                    // A fresh digest is created for each signature, so each certificate's bytes
                    // are hashed on their own.
                    var messageDigest = JavaSecurity.MessageDigest.GetInstance("SHA");
                    messageDigest.Update(signature.ToByteArray());
                }
            }
            catch (NoSuchAlgorithmException)
            {
            }
            catch (Java.Lang.Exception)
            {
            }
        }

        /// <summary>
        /// Guards _proximityWakeLock so that concurrent acquire and release calls cannot
        /// double-release or lose track of a wake lock.
        /// </summary>
        private object _proximityWakeLockMutex = new object();

        private AndroidOS.PowerManager.WakeLock _proximityWakeLock;
        public void AcquireProximitySensorScreenOff()
        {
            var powerManager = (Android.OS.PowerManager)Platform.CurrentActivity.GetSystemService(Context.PowerService);
            lock (_proximityWakeLockMutex)
            {
                // Releasing the earlier lock first means repeated acquire calls replace the lock
                // instead of stacking them.
                _proximityWakeLock?.Release();

                // This wake-lock level turns the screen off while the proximity sensor is covered,
                // as when the phone is held to the ear.
                _proximityWakeLock = powerManager.NewWakeLock(WakeLockFlags.ProximityScreenOff, "ProximityCloseWakeLock");

                _proximityWakeLock?.Acquire();
            }
        }

        public void ReleaseProximitySensorScreenOff()
        {
            lock (_proximityWakeLockMutex)
            {
                _proximityWakeLock?.Release();
                // Nulling after release stops a later call from releasing the same lock again;
                // Android throws when a lock that is not held is released.
                _proximityWakeLock = null;
            }
        }
    }
}
