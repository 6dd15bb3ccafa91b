// Stand-in for what the phone does before and while the app starts: the UI thread and dispatcher, the
// Essentials services, granted permissions, the server setting, then the app and its window.
using System.Globalization;
using System.Reflection;
using HarmonyLib;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

namespace QuateRenPelraNex.Host;

public sealed class HostOptions
{
    public string DataFolder = "host-data";
    public string ServerUrl;
    public double Latitude = 47.497913, Longitude = 19.040236;
    /// <summary>Builds the app to run instead of the passenger app (its MauiApp); null runs the passenger app.</summary>
    public Func<MauiApp> CreateMauiApp;

    public static HostOptions Parse(string[] args)
    {
        var options = new HostOptions();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--data": options.DataFolder = args[i + 1]; break;
                case "--server": options.ServerUrl = args[i + 1]; break;
                case "--location":
                    var parts = args[i + 1].Split(',');
                    options.Latitude = double.Parse(parts[0], CultureInfo.InvariantCulture);
                    options.Longitude = double.Parse(parts[1], CultureInfo.InvariantCulture);
                    break;
                default: throw new ArgumentException($"unknown option {args[i]}");
            }
        }
        return options;
    }
}

public static class HostStart
{
    static Harmony _harmony;

    /// <summary>Starts the phone and the app on the host's UI thread; the returned session runs commands.</summary>
    public static async Task<HostSession> StartAsync(HostOptions options, Action<string> output = null)
    {
        var data = Directory.CreateDirectory(options.DataFolder).FullName;
        // Android's files folder: what the app keeps under LocalApplicationData lands in the data folder.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(data, "files")).FullName);
        var ui = new UiThread();
        var session = new HostSession(ui, output);
        ui.Error += e => session.Report($"[error on the UI thread] {e}");
        DispatcherProvider.SetCurrent(ui);
        Call(typeof(MainThread), "SetCustomImplementation", (Func<bool>)(() => ui.IsUiThread), (Action<Action>)(a => ui.Dispatch(a)));

        var preferences = new FilePreferences(Path.Combine(data, "preferences.json"));
        var appInfo = new HostAppInfo(session.Report);
        var outside = new HostOutside(session.Report);
        Call(typeof(Preferences), "SetDefault", preferences);
        Call(typeof(AppInfo), "SetCurrent", appInfo);
        Call(typeof(VersionTracking), "SetDefault", Activator.CreateInstance(
            typeof(VersionTracking).Assembly.GetType("Microsoft.Maui.ApplicationModel.VersionTrackingImplementation"), preferences, appInfo));
        Call(typeof(DeviceInfo), "SetCurrent", new AndroidDevice());
        Call(typeof(DeviceDisplay), "SetCurrent", new HostDisplay());
        Call(typeof(FileSystem), "SetCurrent", new HostFileSystem(data));
        Call(typeof(Connectivity), "SetCurrent", session.Network);
        Call(typeof(Geolocation), "SetDefault", new HostGeolocation(options.Latitude, options.Longitude));
        Call(typeof(Browser), "SetDefault", outside);
        Call(typeof(PhoneDialer), "SetDefault", outside);
        Call(typeof(Email), "SetDefault", outside);
        Call(typeof(Share), "SetDefault", outside);
        GrantPermissions();

        if (options.ServerUrl != null)
            preferences.Set("OverridenDistributorServerUrl", options.ServerUrl);

        await ui.Invoke(() =>
        {
            session.OpenWindow(options.CreateMauiApp?.Invoke().Services ?? AppStart.StartApp(session));
            return 0;
        });
        await session.Settle();
        return session;
    }

    static void Call(Type type, string method, params object[] args) =>
        type.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic)!.Invoke(null, args);

    /// <summary>The user allows every permission the app asks for.</summary>
    static void GrantPermissions()
    {
        if (_harmony != null) return;
        _harmony = new Harmony("host.permissions");
        var granted = new HarmonyMethod(typeof(HostStart), nameof(Granted));
        foreach (var name in new[] { "CheckStatusAsync", "RequestAsync" })
            _harmony.Patch(typeof(Permissions.BasePlatformPermission).GetMethod(name), prefix: granted);
    }

    static bool Granted(ref Task<PermissionStatus> __result)
    {
        // Every check and request answers Granted without asking, whereas MAUI on Android shows
        // the system permission prompt and returns what the user chose.
        __result = Task.FromResult(PermissionStatus.Granted);
        return false;
    }
}
