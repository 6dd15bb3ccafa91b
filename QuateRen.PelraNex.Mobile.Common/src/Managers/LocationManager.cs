using QuateRen.PelraNex.Mobile.Common.Cache;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices.Sensors;

namespace QuateRen.PelraNex.Mobile.Common.Managers
{
    /// <summary>
    /// Manages location related calls.
    /// </summary>
    public class LocationManager
    {
        private const string TAG = "LocationManager";

        private readonly PreferenceCacheBase _preferenceCache;
        private readonly PermissionPluginManager _permissionPluginManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="LocationManager"/> class.
        /// </summary>
        public LocationManager()
        {
            MobileLogger.Instance.LogDebug(TAG, "LocationManager instantiation.");

            // Both dependencies are resolved in the constructor, so the container must be ready
            // before this class is created.
            _preferenceCache = Resolver.Resolve<PreferenceCacheBase>();
            _permissionPluginManager = Resolver.Resolve<PermissionPluginManager>();
        }

        /// <summary>
        /// Gets whether the GPS location is enabled.
        /// Call it continuously to inform when GPS is turned on.
        /// </summary>
        /// <returns>Boolean value: true, if location is enabled, otherwise false.</returns>
        public async Task<bool> IsGeolocationEnabled()
        {
            MobileLogger.Instance.LogDebug(TAG, $"IsGeolocationEnabled call.");

            // we should call this method continuously, therefore we must not request permission here.
            if (!await _permissionPluginManager.IsPermissionGranted<Permissions.LocationWhenInUse>())
            {
                MobileLogger.Instance.LogInfo($"{nameof(LocationManager)} at {nameof(IsGeolocationEnabled)}: {nameof(Permissions.LocationWhenInUse)} permission is not enabled, returning false.");
                return false;
            }

            try
            {
                // A cached fix counts as enabled, even if it is old.
                var location = await Geolocation.GetLastKnownLocationAsync();
                if (location != null)
                {
                    return true;
                }

                // With no cached fix a fresh medium-accuracy fix is attempted, which can take a
                // while; a null result reads as disabled.
                location = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium));

                return location != null;
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                // Handle not supported on device exception
                MobileLogger.Instance.LogWarning($"{TAG} {nameof(IsGeolocationEnabled)} encountered an exception, returning false: {fnsEx}");
            }
            catch (FeatureNotEnabledException fneEx)
            {
                // Handle not enabled on device exception
                MobileLogger.Instance.LogWarning($"{TAG} {nameof(IsGeolocationEnabled)} encountered an exception, returning false: {fneEx}");
            }
            catch (PermissionException pEx)
            {
                // Handle permission exception
                MobileLogger.Instance.LogWarning($"{TAG} {nameof(IsGeolocationEnabled)} encountered an exception, returning false: {pEx}");
            }
            catch (Exception ex)
            {
                // Unable to get location
                MobileLogger.Instance.LogWarning($"{TAG} {nameof(IsGeolocationEnabled)} encountered an exception, returning false: {ex}");
            }

            // Reached only from the catch blocks: every failure reads as location disabled.
            return false;
        }

        /// <summary>
        /// Gets the last know location.
        /// </summary>
        /// <returns>Last know location, if permission level is at least Fine, otherwise null.</returns>
        public async Task<Location> GetLastKnownLocation()
        {
            MobileLogger.Instance.LogDebug(TAG, $"GetLastKnownLocation call.");

            try
            {
                if (!await _permissionPluginManager.IsPermissionGranted<Permissions.LocationWhenInUse>())
                {
                    MobileLogger.Instance.LogInfo($"{nameof(LocationManager)} at {nameof(GetLastKnownLocation)}: {nameof(Permissions.LocationWhenInUse)} permission is not enabled, returning null.");
                    return null;
                }

                var location = await Geolocation.GetLastKnownLocationAsync();

                // The cache is updated only with a non-null fix, so a failed read leaves the
                // previous values in place.
                if (location != null)
                {
                    _preferenceCache.LastKnownLocationLatitude = location.Latitude;
                    _preferenceCache.LastKnownLocationLongitude = location.Longitude;
                    // Course is optional; when missing, the old bearing is kept rather than reset,
                    // so bearing and position can come from different fixes.
                    if (location.Course.HasValue)
                    {
                        _preferenceCache.LastKnownLocationBearing = location.Course.Value;
                    }
                }

                return location;
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                // Handle not supported on device exception
                MobileLogger.Instance.LogWarning($"{TAG} {nameof(GetLastKnownLocation)} encountered an exception, returning false: {fnsEx}");
            }
            catch (FeatureNotEnabledException fneEx)
            {
                // Handle not enabled on device exception
                MobileLogger.Instance.LogWarning($"{TAG} {nameof(GetLastKnownLocation)} encountered an exception, returning false: {fneEx}");
            }
            catch (PermissionException pEx)
            {
                // Handle permission exception
                MobileLogger.Instance.LogWarning($"{TAG} {nameof(GetLastKnownLocation)} encountered an exception, returning false: {pEx}");
            }
            catch (Exception ex)
            {
                // Unable to get location
                MobileLogger.Instance.LogWarning($"{TAG} {nameof(GetLastKnownLocation)} encountered an exception, returning false: {ex}");
            }

            // Reached only after an exception; callers get null for both missing permission and
            // errors, with no way to tell them apart.
            return null;
        }

        /// <summary>
        /// Retrieves the location of the current device.
        /// </summary>
        /// <param name="accuracy">Accuracy to use for current position.</param>
        /// <param name="timeout">Timeout for the request.</param>
        /// <returns>Location of the current device, if permission level is Granted, otherwise null.</returns>
        public async Task<Location> GetCurrentLocationAsync(GeolocationAccuracy accuracy, TimeSpan timeout)
        {
            MobileLogger.Instance.LogDebug(TAG, $"GetCurrentLocationAsync call.");

            try
            {
                if (!await _permissionPluginManager.IsPermissionGranted<Permissions.LocationWhenInUse>())
                {
                    MobileLogger.Instance.LogInfo($"{nameof(LocationManager)} at {nameof(GetCurrentLocationAsync)}: {nameof(Permissions.LocationWhenInUse)} permission is not enabled, returning null.");
                    return null;
                }

                // Throws for timeouts or disabled services are caught below and turned into null.
                return await Geolocation.GetLocationAsync(new GeolocationRequest()
                {
                    DesiredAccuracy = accuracy,
                    Timeout = timeout
                });
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                // Handle not supported on device exception
                MobileLogger.Instance.LogWarning($"{TAG} {nameof(GetCurrentLocationAsync)} encountered an exception, returning false: {fnsEx}");
            }
            catch (FeatureNotEnabledException fneEx)
            {
                // Handle not enabled on device exception
                MobileLogger.Instance.LogWarning($"{TAG} {nameof(GetCurrentLocationAsync)} encountered an exception, returning false: {fneEx}");
            }
            catch (PermissionException pEx)
            {
                // Handle permission exception
                MobileLogger.Instance.LogWarning($"{TAG} {nameof(GetCurrentLocationAsync)} encountered an exception, returning false: {pEx}");
            }
            catch (Exception ex)
            {
                // Unable to get location
                MobileLogger.Instance.LogWarning($"{TAG} {nameof(GetCurrentLocationAsync)} encountered an exception, returning false: {ex}");
            }

            return null;
        }

        /// <summary>
        /// Gets the last known position.
        /// </summary>
        /// <returns>The last known position.</returns>
        public Location GetLastStoredPosition()
        {
            // Before any fix has been stored this returns the cache defaults, and the new Location
            // has the current time as timestamp, not the time of the fix.
            return new Location(_preferenceCache.LastKnownLocationLatitude, _preferenceCache.LastKnownLocationLongitude);
        }

        /// <summary>
        /// Gets the last known bearing.
        /// </summary>
        /// <returns>The last known bearing in degrees.</returns>
        public double GetLastStoredBearing()
        {
            return _preferenceCache.LastKnownLocationBearing;
        }

        /// <summary>
        /// Calculates the speed between two locations.
        /// </summary>
        /// <param name="loc1">Location 1.</param>
        /// <param name="loc2">Location 2.</param>
        /// <returns>The speed in km/h.</returns>
        public double CalculateSpeed(Location loc1, Location loc2)
        {
            var distanceKm = loc1.CalculateDistance(loc2, DistanceUnits.Kilometers);
            // Locations are expected in time order; if loc2 is older the result is negative.
            var totalHours = (loc2.Timestamp - loc1.Timestamp).TotalHours;

            // Equal timestamps would divide by zero and give infinity or NaN, so zero speed is
            // returned instead.
            if (totalHours == 0)
            {
                return 0;
            }

            // Example: 0.5 km over 60 seconds is 0.5 / (1/60) = 30 km/h.
            return (distanceKm / totalHours);
        }
    }
}
