// Stand-in for the phone's Essentials services (Microsoft.Maui.Essentials platform implementations):
// preferences in a JSON file under the data folder, an Android device, the app's version, its folders,
// an internet connection, a location from the host's setting, and browser/dialer/e-mail/share
// requests that are reported instead of opening anything.
using System.Text.Json;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

namespace QuateRenPelraNex.Host;

sealed class FilePreferences(string file) : IPreferences
{
    readonly Dictionary<string, Dictionary<string, JsonElement>> _all =
        File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, JsonElement>>>(File.ReadAllText(file)) : new();

    Dictionary<string, JsonElement> Shared(string sharedName)
    {
        sharedName ??= "";
        if (!_all.TryGetValue(sharedName, out var values)) _all[sharedName] = values = new();
        return values;
    }

    void Save() => File.WriteAllText(file, JsonSerializer.Serialize(_all));

    public bool ContainsKey(string key, string sharedName = null)
    {
        lock (_all) return Shared(sharedName).ContainsKey(key);
    }

    public void Remove(string key, string sharedName = null)
    {
        lock (_all) { Shared(sharedName).Remove(key); Save(); }
    }

    public void Clear(string sharedName = null)
    {
        lock (_all) { Shared(sharedName).Clear(); Save(); }
    }

    public void Set<T>(string key, T value, string sharedName = null)
    {
        if (value == null) { Remove(key, sharedName); return; }
        // Any type JSON can serialize is stored here, whereas MAUI's Preferences throw
        // NotSupportedException for types other than strings, numbers, booleans and dates.
        lock (_all) { Shared(sharedName)[key] = JsonSerializer.SerializeToElement(value); Save(); }
    }

    public T Get<T>(string key, T defaultValue, string sharedName = null)
    {
        lock (_all) return Shared(sharedName).TryGetValue(key, out var value) ? value.Deserialize<T>() : defaultValue;
    }
}

sealed class AndroidDevice : IDeviceInfo
{
    /// <summary>
    /// Each property returns a fixed value, whereas MAUI's DeviceInfo reads the model, maker, name
    /// and OS version from the phone it runs on.
    /// </summary>
    public string Model => "Pixel 7";
    public string Manufacturer => "Google";
    public string Name => "Host phone";
    public string VersionString => "14";
    public Version Version => new(14, 0);
    public DevicePlatform Platform => DevicePlatform.Android;
    public DeviceIdiom Idiom => DeviceIdiom.Phone;
    public DeviceType DeviceType => DeviceType.Physical;
}

sealed class HostAppInfo(Action<string> report) : IAppInfo
{
    public string PackageName => "com.quateren.pelranex.passenger";
    public string Name => "PelraNex";
    public string VersionString => "1.0";
    public Version Version => new(1, 0);
    public string BuildString => "1";
    public AppTheme RequestedTheme => AppTheme.Light;
    public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
    public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
    /// <summary>
    /// Only reports the request, whereas MAUI opens the app's page in the system settings.
    /// </summary>
    public void ShowSettingsUI() => report("[settings] app settings opened");
}

sealed class HostFileSystem(string dataFolder) : IFileSystem
{
    public string CacheDirectory => Directory.CreateDirectory(Path.Combine(dataFolder, "cache")).FullName;
    public string AppDataDirectory => Directory.CreateDirectory(Path.Combine(dataFolder, "files")).FullName;
    /// <summary>
    /// Throws for every file, where MAUI opens files packaged with the app; the throw comes on the
    /// call itself, not through the returned task.
    /// </summary>
    public Task<Stream> OpenAppPackageFileAsync(string filename) => throw new FileNotFoundException(filename);
    public Task<bool> AppPackageFileExistsAsync(string filename) => Task.FromResult(false);
}

sealed class HostConnectivity : IConnectivity
{
    bool _online = true;
    public IEnumerable<ConnectionProfile> ConnectionProfiles => _online ? [ConnectionProfile.WiFi] : [];
    public NetworkAccess NetworkAccess => _online ? NetworkAccess.Internet : NetworkAccess.None;
    public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

    public void SetOnline(bool online)
    {
        _online = online;
        ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs(NetworkAccess, ConnectionProfiles));
    }
}

sealed class HostGeolocation(double latitude, double longitude) : IGeolocation
{
    /// <summary>
    /// Always the fixed position from the options, where MAUI asks the phone's location provider.
    /// </summary>
    Location Here => new(latitude, longitude, DateTimeOffset.Now) { Accuracy = 10 };
    public Task<Location> GetLastKnownLocationAsync() => Task.FromResult(Here);
    public Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken) => Task.FromResult(Here);
    public bool IsListeningForeground { get; private set; }
    public bool IsEnabled => true;
    public event EventHandler<GeolocationLocationChangedEventArgs> LocationChanged;
    public event EventHandler<GeolocationListeningFailedEventArgs> ListeningFailed { add { } remove { } }

    public Task<bool> StartListeningForegroundAsync(GeolocationListeningRequest request)
    {
        IsListeningForeground = true;
        LocationChanged?.Invoke(this, new GeolocationLocationChangedEventArgs(Here));
        return Task.FromResult(true);
    }

    public void StopListeningForeground() => IsListeningForeground = false;
}

sealed class HostDisplay : IDeviceDisplay
{
    public bool KeepScreenOn { get; set; }
    public DisplayInfo MainDisplayInfo => new(1080, 2400, 2.625, DisplayOrientation.Portrait, DisplayRotation.Rotation0);
    public event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged { add { } remove { } }
}

sealed class HostOutside(Action<string> report) : IBrowser, IPhoneDialer, IEmail, IShare
{
    public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
    {
        report($"[browser] {uri} ({options.LaunchMode})");
        return Task.FromResult(true);
    }

    public bool IsSupported => true;
    public void Open(string number) => report($"[dial] {number}");

    public bool IsComposeSupported => true;

    public Task ComposeAsync(EmailMessage message)
    {
        report($"[email] to {string.Join(", ", message?.To ?? [])}: {message?.Subject} {message?.Body}");
        return Task.CompletedTask;
    }

    public Task RequestAsync(ShareTextRequest request)
    {
        report($"[share] {request.Text} {request.Uri}".TrimEnd());
        return Task.CompletedTask;
    }

    public Task RequestAsync(ShareFileRequest request)
    {
        report($"[share] file {request.File?.FullPath}");
        return Task.CompletedTask;
    }

    public Task RequestAsync(ShareMultipleFilesRequest request)
    {
        report($"[share] files {string.Join(", ", request.Files?.Select(f => f.FullPath) ?? [])}");
        return Task.CompletedTask;
    }
}
