// Stands in for MAUI's Android-only members (MauiApplication, MauiAppCompatActivity, Platform.CurrentActivity/AppContext, ImageSource.LoadImage) and the app's generated Android resource ids.
namespace Microsoft.Maui
{
    using Android.Runtime;

    public abstract class MauiApplication : global::Android.App.Application
    {
        protected MauiApplication(nint handle, JniHandleOwnership ownership) : base(handle, ownership) { }

        protected abstract MauiApp CreateMauiApp();

        public static MauiApplication Current { get; private set; }
        public IServiceProvider Services { get; protected set; }
        public IApplication Application { get; protected set; }

        // What Android calls once the process starts: builds the MauiApp and its IApplication (the app's App).
        public override void OnCreate()
        {
            Current = this;
            Services = CreateMauiApp().Services;
            Application = Services.GetRequiredService<IApplication>();
            base.OnCreate();
        }
    }

    public class MauiAppCompatActivity : global::Android.App.Activity { }
}

namespace Microsoft.Maui.ApplicationModel
{
    public static class AndroidPlatformExtensions
    {
        extension(Platform)
        {
            public static global::Android.App.Activity CurrentActivity => global::Android.App.Activity.Current;
            public static global::Android.Content.Context AppContext => global::Android.App.Application.Context;
        }
    }
}

namespace Microsoft.Maui.Platform
{
    using global::Android.Graphics;
    using global::Android.Graphics.Drawables;

    public static class AndroidImageSourceExtensions
    {
        // Loads file and stream images; other sources (app resources, fonts, uris) give no drawable.
        public static void LoadImage(this Microsoft.Maui.Controls.ImageSource source, IMauiContext mauiContext, Action<IImageSourceServiceResult<Drawable>> finished = null)
        {
            // A stream source is fetched by blocking on its task, so finished runs on the calling
            // thread before LoadImage returns; in MAUI it runs later, when the image service's
            // load completes.
            Stream stream = source switch
            {
                IFileImageSource f when File.Exists(f.File) => File.OpenRead(f.File),
                IStreamImageSource s => s.GetStreamAsync(CancellationToken.None).GetAwaiter().GetResult(),
                _ => null,
            };
            using (stream)
                finished?.Invoke(stream == null ? null : new Loaded(new BitmapDrawable(BitmapFactory.DecodeStream(stream))));
        }

        sealed class Loaded(Drawable value) : IImageSourceServiceResult<Drawable>
        {
            public Drawable Value { get; } = value;
            public bool IsResolutionDependent => false;
            public bool IsDisposed { get; private set; }
            public void Dispose() => IsDisposed = true;
        }
    }
}

namespace _Microsoft.Android.Resource.Designer
{
    public class Resource
    {
        public class Drawable
        {
            public const int abc_seekbar_tick_mark_material = 0x7f080030;
        }
    }
}
