/*
 * Android application entry point that builds the MAUI app through MauiProgram.CreateMauiApp.
 */
using Android.App;
using Android.Runtime;

namespace QuateRen.PelraNex.Mobile.PassengerApp
{
    [Application]
    public class MainApplication : MauiApplication
    {
        /// <summary>
        /// The Android runtime creates the instance through this handle constructor.
        /// </summary>
        public MainApplication(nint handle, JniHandleOwnership ownership)
            : base(handle, ownership)
        {
        }

        protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
    }
}
