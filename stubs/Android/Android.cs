// Stands in for the Android platform (Mono.Android) as the app calls it: keeps what is set, system services are these objects, notifications and toasts are recorded for the host.
namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string ForegroundService = "android.permission.FOREGROUND_SERVICE";
            public const string AccessBackgroundLocation = "android.permission.ACCESS_BACKGROUND_LOCATION";
            public const string PostNotifications = "android.permission.POST_NOTIFICATIONS";
        }
    }

    public class Resource
    {
        public class String { }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0 }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }
}

namespace Android.App
{
    using Android.Content;
    using Android.Content.PM;
    using Android.OS;
    using Android.Runtime;
    using Android.Views;

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public LaunchMode LaunchMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute(string[] actions) : Attribute
    {
        public string[] Actions { get; } = actions;
    }

    public enum Result { Canceled = 0, Ok = -1 }
    public enum NotificationImportance { High = 4 }
    public enum NotificationVisibility { Public = 1 }

    [Flags]
    public enum PendingIntentFlags { UpdateCurrent = 0x8000000, Immutable = 0x4000000, Mutable = 0x2000000 }

    public class Application : Context
    {
        static Context _context;
        /// <summary>
        /// On Android the runtime creates the application object. Here, the first read creates one
        /// if no Application has been constructed yet.
        /// </summary>
        public static Context Context => _context ??= new Application();

        public Application() => _context ??= this;
        protected Application(nint handle, JniHandleOwnership transfer) : base(handle, transfer) => _context = this;

        public virtual void OnCreate() { }
    }

    public class Service : Context
    {
        public Service() { }
        protected Service(nint handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public class Activity : Context
    {
        internal static Activity Current;

        public Window Window { get; } = new();
        public View CurrentFocus { get; set; }
        public bool IsFinishing { get; private set; }
        public bool TurnScreenOn { get; private set; }
        public bool ShowWhenLocked { get; private set; }

        /// <summary>
        /// Android posts the action to the activity's UI thread. This stub runs it inline when
        /// there is no MAUI application or dispatcher, or when no dispatch is required; otherwise
        /// it hands the action to the MAUI dispatcher.
        /// </summary>
        public void RunOnUiThread(Action action)
        {
            var dispatcher = Microsoft.Maui.Controls.Application.Current?.Dispatcher;
            if (dispatcher == null || !dispatcher.IsDispatchRequired)
                action();
            else
                dispatcher.Dispatch(action);
        }

        public void SetTurnScreenOn(bool on) => TurnScreenOn = on;
        public void SetShowWhenLocked(bool show) => ShowWhenLocked = show;
        /// <summary>
        /// Only sets IsFinishing. Unlike on Android, the activity is not destroyed, and OnDestroy
        /// runs only if the host calls PerformDestroy.
        /// </summary>
        public void FinishAndRemoveTask() => IsFinishing = true;
        /// <summary>
        /// No result comes back on its own; the host has to call PerformActivityResult.
        /// </summary>
        public void StartActivityForResult(Intent intent, int requestCode) => Started(intent, requestCode);

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }

        // What Android does to an activity; the host calls these.
        public void PerformCreate(Bundle savedInstanceState = null)
        {
            Current = this;
            OnCreate(savedInstanceState);
        }

        public void PerformNewIntent(Intent intent) => OnNewIntent(intent);
        public void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        public void PerformDestroy()
        {
            OnDestroy();
            if (Current == this)
                Current = null;
        }
    }

    public class Dialog : Java.Lang.Object
    {
        public bool IsShowing { get; private set; }
        /// <summary>
        /// Only sets IsShowing; nothing is drawn.
        /// </summary>
        public void Show() => IsShowing = true;
    }

    public class PendingIntent : Java.Lang.Object
    {
        PendingIntent(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            Context = context;
            RequestCode = requestCode;
            Intent = intent;
            Flags = flags;
        }

        public Context Context { get; }
        public int RequestCode { get; }
        public Intent Intent { get; }
        public PendingIntentFlags Flags { get; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new(context, requestCode, intent, flags);

        public void Send() => Context.StartActivity(Intent);
    }

    public class Notification : Java.Lang.Object
    {
        public const string CategoryCall = "call";

        public string ChannelId { get; internal set; }
        public string ContentTitle { get; internal set; }
        public string ContentText { get; internal set; }
        public string BigText { get; internal set; }
        public int SmallIcon { get; internal set; }
        public int Priority { get; internal set; }
        public string Category { get; internal set; }
        public bool AutoCancel { get; internal set; }
        public long TimeoutAfter { get; internal set; }
        public long When { get; internal set; }
        public long[] Vibrate { get; internal set; }
        public Android.Net.Uri Sound { get; internal set; }
        public PendingIntent ContentIntent { get; internal set; }
        public PendingIntent FullScreenIntent { get; internal set; }
        public List<(int Icon, string Title, PendingIntent Intent)> Actions { get; } = new();
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }
        public string Name { get; set; }
        public string Description { get; set; }
        public NotificationImportance Importance { get; }
        public bool Lights { get; private set; }
        public bool Vibration { get; private set; }
        public Android.Net.Uri Sound { get; private set; }
        public Android.Media.AudioAttributes AudioAttributes { get; private set; }

        public void EnableLights(bool lights) => Lights = lights;
        public void EnableVibration(bool vibration) => Vibration = vibration;

        public void SetSound(Android.Net.Uri sound, Android.Media.AudioAttributes audioAttributes)
        {
            Sound = sound;
            AudioAttributes = audioAttributes;
        }
    }

    public class NotificationManager : Java.Lang.Object
    {
        public static event Action<int, Notification> Posted;

        readonly Dictionary<string, NotificationChannel> _channels = new();
        public Dictionary<int, Notification> Active { get; } = new();

        public NotificationChannel GetNotificationChannel(string channelId) => _channels.GetValueOrDefault(channelId);

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            if (_channels.TryGetValue(channel.Id, out var existing))
            {
                existing.Name = channel.Name;
                existing.Description = channel.Description;
            }
            else
            {
                _channels[channel.Id] = channel;
            }
        }

        public void Notify(int id, Notification notification)
        {
            Active[id] = notification;
            Posted?.Invoke(id, notification);
        }

        public void Cancel(int id) => Active.Remove(id);
    }

    public class KeyguardManager : Java.Lang.Object
    {
        public bool IsKeyguardLocked { get; set; }
        /// <summary>
        /// Unlocks at once with no user step and never calls the callback. Android may ask the user
        /// to authenticate and reports the outcome through the callback.
        /// </summary>
        public void RequestDismissKeyguard(Activity activity, object callback) => IsKeyguardLocked = false;
    }
}

namespace Android.Content
{
    using Android.Content.PM;
    using Android.OS;
    using Android.Runtime;

    [Flags]
    public enum ActivityFlags { FromBackground = 0x4, NewTask = 0x10000000, SingleTop = 0x20000000 }

    public abstract class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification";
        public const string KeyguardService = "keyguard";
        public const string PowerService = "power";
        public const string InputMethodService = "input_method";

        // Raised when an activity is started (request code -1 for StartActivity); the host plays the started activity.
        public static event Action<Intent, int> ActivityStarted;

        static readonly ApplicationInfo _applicationInfo = new();
        static readonly PackageManager _packageManager = new();
        static readonly ContentResolver _contentResolver = new();
        static readonly Dictionary<string, Java.Lang.Object> _services = new()
        {
            [NotificationService] = new Android.App.NotificationManager(),
            [KeyguardService] = new Android.App.KeyguardManager(),
            [PowerService] = new PowerManager(),
            [InputMethodService] = new Android.Views.InputMethods.InputMethodManager(),
        };

        protected Context() { }
        protected Context(nint handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public ApplicationInfo ApplicationInfo => _applicationInfo;
        public Context ApplicationContext => Android.App.Application.Context;
        public PackageManager PackageManager => _packageManager;
        public string PackageName => _applicationInfo.PackageName;
        public ContentResolver ContentResolver => _contentResolver;
        public Java.IO.File FilesDir => new(Directory.CreateDirectory(Path.Combine(_applicationInfo.DataDir, "files")).FullName);

        public Java.Lang.Object GetSystemService(string name) => _services.GetValueOrDefault(name);

        public void StartActivity(Intent intent) => Started(intent, -1);

        protected internal static void Started(Intent intent, int requestCode)
        {
            ActivityStarted?.Invoke(intent, requestCode);
            var current = Android.App.Activity.Current;
            // On Android, whether an intent reaches an existing activity depends on launch mode
            // and intent flags. Here, a plain StartActivity that names the current activity's type
            // always reaches its OnNewIntent; every other start only raises ActivityStarted.
            if (requestCode == -1 && current != null && intent.Component?.ClassName == current.GetType().FullName)
                current.PerformNewIntent(intent);
        }
    }

    public class ComponentName(string packageName, string className) : Java.Lang.Object
    {
        public string PackageName { get; } = packageName;
        public string ClassName { get; } = className;
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        public Intent() { }
        public Intent(string action) => Action = action;
        public Intent(Context context, System.Type type) => Component = new ComponentName(context.PackageName, type.FullName);

        public string Action { get; set; }
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public ComponentName Component { get; set; }
        public Android.Net.Uri Data { get; set; }
        public Bundle Extras { get; private set; }

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, Java.Lang.Object value) => Put(name, value);

        Intent Put(string name, object value)
        {
            (Extras ??= new Bundle()).Put(name, value);
            return this;
        }

        // The stand-in device has an activity for every intent; the host plays it.
        public ComponentName ResolveActivity(PackageManager packageManager) => new("android", Action);

        public static Intent CreateChooser(Intent target, string title) =>
            new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);
    }

    public class ContentResolver : Java.Lang.Object
    {
        public Stream OpenInputStream(Android.Net.Uri uri) => File.OpenRead(uri.LocalPath);
        public Stream OpenOutputStream(Android.Net.Uri uri) => File.Create(uri.LocalPath);
    }
}

namespace Android.Content.PM
{
    using System.Reflection;

    public enum ConfigChanges { Orientation = 0x80, ScreenLayout = 0x100, UiMode = 0x200, ScreenSize = 0x400, SmallestScreenSize = 0x800, Density = 0x1000 }
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }
    public enum Permission { Denied = -1, Granted = 0 }

    [Flags]
    public enum PackageInfoFlags { Signatures = 0x40 }

    public class ApplicationInfo : Java.Lang.Object
    {
        public int Icon { get; set; }
        public string PackageName { get; set; } = Assembly.GetEntryAssembly()?.GetName().Name ?? "app";
        public string NonLocalizedLabel { get; set; }
        public string DataDir { get; set; }

        public ApplicationInfo() => DataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), PackageName);

        public string LoadLabel(PackageManager pm) => NonLocalizedLabel ?? PackageName;
    }

    public class PackageInfo : Java.Lang.Object
    {
        public int VersionCode { get; set; } = 1;
        public string VersionName { get; set; } = Assembly.GetEntryAssembly()?.GetName().Version?.ToString(3);
        public Signature[] Signatures { get; set; } = [];
    }

    public class Signature(byte[] signature) : Java.Lang.Object
    {
        public byte[] ToByteArray() => signature;
    }

    public class PackageManager : Java.Lang.Object
    {
        readonly PackageInfo _own = new();
        /// <summary>
        /// Ignores the package name and the flags and always returns this app's single PackageInfo.
        /// Android throws NameNotFoundException for an unknown package.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => _own;
    }
}

namespace Android.OS
{
    public enum BuildVersionCodes { Lollipop = 21, UpsideDownCake = 34 }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// A fixed default of API 34 and release 14 that can be set. On Android these values
            /// come from the device and are read-only.
            /// </summary>
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.UpsideDownCake;
            public static string Release { get; set; } = "14";
        }
    }

    public static class Debug
    {
        public static long NativeHeapAllocatedSize => Environment.WorkingSet;
        /// <summary>
        /// The allocated size is the host process's working set and the free size is always 0;
        /// neither is a native heap figure.
        /// </summary>
        public static long NativeHeapFreeSize => 0;
    }

    public interface IBinder { }

    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> _values = new();

        public bool IsEmpty => _values.Count == 0;
        public object Get(string key) => _values.GetValueOrDefault(key);
        public string GetString(string key) => Get(key) as string;
        internal void Put(string key, object value) => _values[key] = value;
    }

    [Flags]
    public enum WakeLockFlags { ProximityScreenOff = 32 }

    public class PowerManager : Java.Lang.Object
    {
        public WakeLock NewWakeLock(WakeLockFlags levelAndFlags, string tag) => new(levelAndFlags, tag);

        public class WakeLock(WakeLockFlags flags, string tag) : Java.Lang.Object
        {
            public WakeLockFlags Flags { get; } = flags;
            public string Tag { get; } = tag;
            public bool IsHeld { get; private set; }
            /// <summary>
            /// Android wake locks are reference-counted by default, and releasing one that is not
            /// held throws. Here both calls only set IsHeld.
            /// </summary>
            public void Acquire() => IsHeld = true;
            public void Release() => IsHeld = false;
        }
    }
}

namespace Android.Provider
{
    using System.Security.Cryptography;
    using System.Text;

    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            // The device's ANDROID_ID: 16 hex digits, steady for this machine, user and data folder (the host's files folder: one phone each).
            public static Dictionary<string, string> Values { get; } = new()
            {
                [AndroidId] = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName + "/" + Environment.GetEnvironmentVariable("XDG_DATA_HOME"))), 0, 8).ToLowerInvariant(),
            };

            public static string GetString(Android.Content.ContentResolver resolver, string name) => Values.GetValueOrDefault(name);
        }
    }

    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";
    }
}

namespace Android.Views
{
    using Android.OS;

    [Flags]
    public enum WindowManagerFlags { KeepScreenOn = 0x80, ShowWhenLocked = 0x80000, TurnScreenOn = 0x200000, DismissKeyguard = 0x400000 }

    public enum SoftInput { AdjustUnspecified = 0, AdjustResize = 0x10 }

    public class View : Java.Lang.Object
    {
        public IBinder WindowToken { get; set; }
        public bool HasFocus { get; set; }
        public void ClearFocus() => HasFocus = false;
    }

    public class Window : Java.Lang.Object
    {
        public View DecorView { get; } = new();
        public WindowManagerFlags Flags { get; private set; }
        public SoftInput SoftInputMode { get; private set; }

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
        public void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;
    }
}

namespace Android.Views.InputMethods
{
    using Android.OS;

    public enum HideSoftInputFlags { None = 0 }

    public class InputMethodManager : Java.Lang.Object
    {
        /// <summary>
        /// Hides nothing; it returns true for any non-null token.
        /// </summary>
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => windowToken != null;
    }
}

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        public static event Action<Toast> Shown;

        public string Text { get; private set; }
        public ToastLength Duration { get; private set; }

        public static Toast MakeText(Android.Content.Context context, string text, ToastLength duration) => new() { Text = text, Duration = duration };

        /// <summary>
        /// Only raises Shown for the host; nothing appears on screen.
        /// </summary>
        public void Show() => Shown?.Invoke(this);
    }
}

namespace Android.Webkit
{
    public class CookieManager : Java.Lang.Object
    {
        public static CookieManager Instance { get; } = new();

        readonly Dictionary<string, Dictionary<string, string>> _cookies = new();

        /// <summary>
        /// Keeps only the name=value part before the first semicolon, drops attributes such as
        /// expiry or path, and stores the cookie under the exact url string. Android matches
        /// cookies by domain and path.
        /// </summary>
        public void SetCookie(string url, string value)
        {
            var pair = value.Split(';')[0];
            var eq = pair.IndexOf('=');
            var name = eq < 0 ? pair.Trim() : pair[..eq].Trim();
            if (!_cookies.TryGetValue(url, out var jar))
                _cookies[url] = jar = new();
            jar[name] = pair.Trim();
        }

        public string GetCookie(string url) => _cookies.TryGetValue(url, out var jar) ? string.Join("; ", jar.Values) : null;
    }
}

namespace Android.Util
{
    public static class Log
    {
        public static int Debug(string tag, string msg) => Write('D', tag, msg);
        public static int Info(string tag, string msg) => Write('I', tag, msg);
        public static int Error(string tag, string msg) => Write('E', tag, msg);

        static int Write(char level, string tag, string msg)
        {
            System.Diagnostics.Debug.WriteLine($"{level}/{tag}: {msg}");
            return msg?.Length ?? 0;
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string _text;

        Uri(string text, string localPath)
        {
            _text = text;
            LocalPath = localPath;
        }

        // The file behind the uri, for content:// uris that a FileProvider made.
        internal string LocalPath { get; }

        public static Uri Parse(string uriString) =>
            new(uriString, System.Uri.TryCreate(uriString, UriKind.Absolute, out var u) && u.IsFile ? u.LocalPath : uriString);

        internal static Uri ForFile(string text, string localPath) => new(text, localPath);

        public override string ToString() => _text;
    }
}

namespace Android.Media
{
    using System.Buffers.Binary;
    using Android.Net;

    public enum RingtoneType { Ringtone = 1, Notification = 2 }
    public enum AudioUsageKind { Notification = 5 }
    public enum AudioContentType { Sonification = 4 }
    public enum Stream { Notification = 5 }
    public enum Orientation { Rotate180 = 3, Rotate90 = 6, Rotate270 = 8 }

    public static class RingtoneManager
    {
        public static Uri GetDefaultUri(RingtoneType type) =>
            Uri.Parse("content://settings/system/" + (type == RingtoneType.Notification ? "notification_sound" : "ringtone"));

        public static Uri GetActualDefaultRingtoneUri(Android.Content.Context context, RingtoneType type) => GetDefaultUri(type);
    }

    public class AudioAttributes : Java.Lang.Object
    {
        public AudioUsageKind Usage { get; private set; }
        public AudioContentType ContentType { get; private set; }
        public Stream LegacyStreamType { get; private set; }

        public class Builder
        {
            readonly AudioAttributes _a = new();
            public Builder SetUsage(AudioUsageKind usage) { _a.Usage = usage; return this; }
            public Builder SetContentType(AudioContentType contentType) { _a.ContentType = contentType; return this; }
            public Builder SetLegacyStreamType(Stream stream) { _a.LegacyStreamType = stream; return this; }
            public AudioAttributes Build() => _a;
        }
    }

    // Reads the orientation tag of a JPEG's EXIF block; other tags give their default.
    public class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";

        readonly int? _orientation;

        public ExifInterface(System.IO.Stream stream)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            var d = ms.ToArray();
            int t = d.AsSpan().IndexOf("Exif\0\0"u8) + 6;
            if (t < 6 || t + 8 > d.Length)
                return;
            bool le = d[t] == 'I';
            int U16(int i) => le ? BinaryPrimitives.ReadUInt16LittleEndian(d.AsSpan(i)) : BinaryPrimitives.ReadUInt16BigEndian(d.AsSpan(i));
            int ifd = t + (le ? BinaryPrimitives.ReadInt32LittleEndian(d.AsSpan(t + 4)) : BinaryPrimitives.ReadInt32BigEndian(d.AsSpan(t + 4)));
            for (int n = ifd + 2 <= d.Length ? U16(ifd) : 0, e = ifd + 2; n-- > 0 && e + 12 <= d.Length; e += 12)
                if (U16(e) == 0x0112)
                    _orientation = U16(e + 8);
        }

        public int GetAttributeInt(string tag, int defaultValue) => tag == TagOrientation ? _orientation ?? defaultValue : defaultValue;
    }
}

namespace Android.Graphics
{
    using System.Buffers.Binary;

    // Keeps the encoded image and its size; it draws nothing, so a cropped or scaled copy keeps the original bytes.
    public class Bitmap : Java.Lang.Object
    {
        public enum CompressFormat { Jpeg = 0 }

        byte[] _data;

        public int Width { get; private set; }
        public int Height { get; private set; }
        public bool IsRecycled => _data == null;

        internal static Bitmap Decode(byte[] data)
        {
            var (w, h) = Size(data);
            return new Bitmap { _data = data, Width = w, Height = h };
        }

        static (int, int) Size(byte[] d)
        {
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == (byte)'P')
                return (BinaryPrimitives.ReadInt32BigEndian(d.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(d.AsSpan(20)));
            for (int i = 2; i + 9 < d.Length && d[i] == 0xFF;)
            {
                byte marker = d[i + 1];
                if (marker is >= 0xC0 and <= 0xCF and not 0xC4 and not 0xC8 and not 0xCC)
                    return (BinaryPrimitives.ReadUInt16BigEndian(d.AsSpan(i + 7)), BinaryPrimitives.ReadUInt16BigEndian(d.AsSpan(i + 5)));
                i += 2 + BinaryPrimitives.ReadUInt16BigEndian(d.AsSpan(i + 2));
            }
            return (0, 0);
        }

        /// <summary>
        /// Ignores x, y and filter and copies no pixels; only the reported size changes. For
        /// example, Rotation 90 with width 400, height 300 and scale 0.5 gives a 150 by 200 bitmap.
        /// </summary>
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            bool turned = Math.Abs(m.Rotation % 180) == 90;
            return new Bitmap
            {
                _data = source._data,
                Width = (int)Math.Round((turned ? height : width) * m.ScaleX),
                Height = (int)Math.Round((turned ? width : height) * m.ScaleY),
            };
        }

        /// <summary>
        /// Ignores the format and quality and writes the source bytes unchanged, so a PNG source is
        /// written as PNG even when JPEG is requested.
        /// </summary>
        public bool Compress(CompressFormat format, int quality, System.IO.Stream stream)
        {
            stream.Write(_data);
            return true;
        }

        public void Recycle() => _data = null;
    }

    public static class BitmapFactory
    {
        /// <summary>
        /// Never returns null. Data that is neither PNG nor a JPEG with a frame header gives a 0 by
        /// 0 bitmap, whereas Android's decoder returns null.
        /// </summary>
        public static Bitmap DecodeStream(System.IO.Stream stream)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            return Bitmap.Decode(ms.ToArray());
        }
    }

    public class Matrix : Java.Lang.Object
    {
        public float Rotation { get; private set; }
        public float ScaleX { get; private set; } = 1;
        public float ScaleY { get; private set; } = 1;

        public bool PostRotate(float degrees) { Rotation += degrees; return true; }
        public bool PostScale(float sx, float sy) { ScaleX *= sx; ScaleY *= sy; return true; }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object { }

    public class BitmapDrawable(Bitmap bitmap) : Drawable
    {
        public Bitmap Bitmap { get; } = bitmap;
    }
}
