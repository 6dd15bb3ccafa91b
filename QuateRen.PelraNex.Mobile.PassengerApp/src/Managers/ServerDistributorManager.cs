using QuateRen.PelraNex.Mobile.Common.Constans;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Services;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Managers
{
    /// <summary>
    /// Asks the distributor server which service area server (API and SignalR) serves this device,
    /// and stores the answer in the preferences.
    /// </summary>
    public class ServerDistributorManager
    {
        private readonly PassengerAppPreferenceCache _preferenceCache;
        private readonly TechnicalAPIService _technicalApiService;
        private readonly LocationManager _locationManager;

        public ServerDistributorManager(PassengerAppPreferenceCache preferenceCache, TechnicalAPIService technicalApiService, LocationManager locationManager)
        {
            _preferenceCache = preferenceCache;
            _technicalApiService = technicalApiService;
            _locationManager = locationManager;
        }

        /// <summary>
        /// Gets the current service area server from the distributor and stores its URLs.
        /// </summary>
        /// <returns>True, when the servers were determined.</returns>
        public async Task<bool> GetAndSetCurrentServer()
        {
            string distributorUrl = _preferenceCache.OverridenDistributorServerUrl ?? CommonMobileConstans.DefaultDistributorServerUrl;
            var position = _locationManager.GetLastStoredPosition();

            var response = await _technicalApiService.GetServiceAreaServerAsync(distributorUrl, position?.Latitude, position?.Longitude);

            if (!response.Success || string.IsNullOrWhiteSpace(response.ServiceAreaServerUrl))
            {
                MobileLogger.Instance.LogInfo($"{nameof(ServerDistributorManager)} at {nameof(GetAndSetCurrentServer)}: Could not get the service area server from {distributorUrl}.");
                return false;
            }

            _preferenceCache.LastDistributedAPIServer = response.ServiceAreaServerUrl;
            _preferenceCache.LastSignalRServer = response.SignalRServerUrl;

            return true;
        }
    }
}
