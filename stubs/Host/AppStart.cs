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
        var activity = new MainActivity();
        activity.PerformCreate();
        Android.Content.Context.ActivityStarted += (intent, requestCode) => PickPicture(session, activity, intent, requestCode);
        return main.Services;
    }

    static readonly byte[] Picture = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");

    /// <summary>The phone's gallery and camera: a picture request is answered with a small picture, as the user's pick.</summary>
    static void PickPicture(HostSession session, MainActivity activity, Android.Content.Intent intent, int requestCode)
    {
        if (intent.Extras?.Get(Android.Content.Intent.ExtraIntent) is Android.Content.Intent chosen) intent = chosen;
        var data = new Android.Content.Intent();
        if (intent.Action == Android.Content.Intent.ActionGetContent && intent.Type?.StartsWith("image/") == true)
        {
            var file = Path.Combine(activity.FilesDir.AbsolutePath, "gallery.png");
            File.WriteAllBytes(file, Picture);
            data.Data = Android.Net.Uri.Parse(new Uri(file).AbsoluteUri);
        }
        else if (intent.Action == Android.Provider.MediaStore.ActionImageCapture && intent.Extras?.Get(Android.Provider.MediaStore.ExtraOutput) is Android.Net.Uri output)
            using (var stream = activity.ContentResolver.OpenOutputStream(output)) stream.Write(Picture);
        else return;
        session.Report($"[{(data.Data == null ? "camera" : "gallery")}] a picture was chosen");
        Application.Current.Dispatcher.Dispatch(() => activity.PerformActivityResult(requestCode, Android.App.Result.Ok, data));
    }

    /// <summary>Firebase delivering a data message to the app's messaging service.</summary>
    public static void Push(HostSession session, IDictionary<string, string> data) =>
        new PassengerAppFirebaseCloudMessagingService().OnMessageReceived(new Firebase.Messaging.RemoteMessage(data));
}
