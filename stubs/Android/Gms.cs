// Stands in for Google Play Services (Android.Gms.Common, Android.Gms.Maps) as the app calls them: Play Services are available; the map keeps its markers and draws nothing.
namespace Android.Gms.Common
{
    using Android.App;
    using Android.Content;

    public class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;
    }

    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new();

        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;
        public bool IsUserResolvableError(int errorCode) => errorCode is 1 or 2 or 3 or 9 or 18;
        public Dialog GetErrorDialog(Activity activity, int errorCode, int requestCode) => new();
    }
}

namespace Com.Google.Android.Gms.Common
{
    // Named only by a using directive.
    internal static class Namespace { }
}

namespace Android.Gms.Maps
{
    using Android.Content;
    using Android.Gms.Maps.Model;

    public interface IOnMapReadyCallback
    {
        void OnMapReady(GoogleMap googleMap);
    }

    public class UiSettings : Java.Lang.Object
    {
        public bool ZoomControlsEnabled { get; set; } = true;
        public bool MyLocationButtonEnabled { get; set; } = true;
        public bool CompassEnabled { get; set; } = true;
    }

    public class GoogleMap : Java.Lang.Object
    {
        int _nextId;

        public UiSettings UiSettings { get; } = new();
        /// <summary>
        /// A list of this stub's own with no counterpart in Play Services: AddMarker appends to it
        /// in order, with ids m0, m1 and so on, and Marker.Remove takes the marker out again.
        /// </summary>
        public List<Marker> Markers { get; } = new();

        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker("m" + _nextId++, options, this);
            Markers.Add(marker);
            return marker;
        }
    }

    public class MapView(Context context) : Android.Views.View
    {
        readonly GoogleMap _map = new();
        /// <summary>
        /// Calls back at once, before GetMapAsync returns, whereas Play Services calls back later
        /// on the main thread once the map is ready.
        /// </summary>
        public void GetMapAsync(IOnMapReadyCallback callback) => callback.OnMapReady(_map);
    }
}

namespace Android.Gms.Maps.Model
{
    using Android.Graphics;

    public class LatLng(double latitude, double longitude) : Java.Lang.Object
    {
        public double Latitude { get; } = latitude;
        public double Longitude { get; } = longitude;
    }

    public class BitmapDescriptor(Bitmap bitmap) : Java.Lang.Object
    {
        public Bitmap Bitmap { get; } = bitmap;
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromBitmap(Bitmap image) => new(image);
    }

    public class MarkerOptions : Java.Lang.Object
    {
        public LatLng Position { get; private set; }
        public string Title { get; private set; }
        public BitmapDescriptor Icon { get; private set; }
        public float Rotation { get; private set; }
        public float AnchorU { get; private set; } = 0.5f;
        public float AnchorV { get; private set; } = 1f;
        public float ZIndex { get; private set; }

        public MarkerOptions SetPosition(LatLng position) { Position = position; return this; }
        public MarkerOptions SetTitle(string title) { Title = title; return this; }
        public MarkerOptions SetIcon(BitmapDescriptor icon) { Icon = icon; return this; }
        public MarkerOptions SetRotation(float rotation) { Rotation = rotation; return this; }
        public MarkerOptions Anchor(float u, float v) { AnchorU = u; AnchorV = v; return this; }
        public MarkerOptions InvokeZIndex(float zIndex) { ZIndex = zIndex; return this; }
    }

    public class Marker(string id, MarkerOptions options, GoogleMap map) : Java.Lang.Object
    {
        public string Id { get; } = id;
        public MarkerOptions Options { get; } = options;
        public void Remove() => map.Markers.Remove(this);
    }
}
