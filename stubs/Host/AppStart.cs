// Stand-in for Android starting the passenger app (MainApplication, MainActivity) and for Firebase
// delivering a push message to the app's messaging service.
using QuateRen.PelraNex.Mobile.PassengerApp;
using QuateRen.PelraNex.Mobile.PassengerApp.Platforms.Android.Services;

namespace QuateRenPelraNex.Host;

static class AppStart
{
    /// <summary>
    /// Android's start: creates MainApplication (whose CreateMauiApp calls MauiProgram.CreateMauiApp) and
    /// MainActivity, and returns the app's services; the host then lets MAUI build App and its window.
    /// </summary>
    public static IServiceProvider StartApp(HostSession session)
    {
        Android.App.NotificationManager.Posted += (id, n) => session.Report($"[notification {id}] {n.ContentTitle}: {n.BigText ?? n.ContentText}");
        Android.Widget.Toast.Shown += t => session.Report($"[toast] {t.Text}");
        Java.Lang.JavaSystem.Exiting += code => session.Report($"[the app asked to exit ({code})]");
        var main = new MainApplication(0, Android.Runtime.JniHandleOwnership.DoNotTransfer);
        main.OnCreate();
        new MainActivity().PerformCreate();
        return main.Services;
    }

    /// <summary>Firebase delivering a data message to the app's messaging service.</summary>
    public static void Push(HostSession session, IDictionary<string, string> data) =>
        new PassengerAppFirebaseCloudMessagingService().OnMessageReceived(new Firebase.Messaging.RemoteMessage(data));
}
