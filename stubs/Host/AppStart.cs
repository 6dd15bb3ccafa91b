// Stand-in for Android starting the passenger app (MainApplication, MainActivity) and for Firebase
// delivering a push message to the app's messaging service.
namespace QuateRenPelraNex.Host;

static class AppStart
{
    /// <summary>
    /// Android's start: creates MainApplication (whose CreateMauiApp calls MauiProgram.CreateMauiApp) and
    /// MainActivity, and returns the app's services; the host then lets MAUI build App and its window.
    /// TO WIRE once 003 builds: reference 003, report stubs/Android's posted notifications and shown
    /// toasts with session.Report, run MainApplication's OnCreate and MainActivity's PerformCreate,
    /// and return MainApplication's Services.
    /// </summary>
    public static IServiceProvider StartApp(HostSession session) =>
        throw new InvalidOperationException("the passenger app is not wired into the host yet (AppStart.StartApp)");

    /// <summary>
    /// Firebase delivering a data message. TO WIRE once 003 builds: pass the data as a RemoteMessage to
    /// new PassengerAppFirebaseCloudMessagingService().OnMessageReceived(...).
    /// </summary>
    public static void Push(HostSession session, IDictionary<string, string> data) =>
        session.Report("[push] not delivered: the app's messaging service is not wired yet (AppStart.Push)");
}
