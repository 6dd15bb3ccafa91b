/*
 * Backs the device administration screen: read-only properties surface device, app and connection
 * details from the preference cache and device info. Each Configure command stores a distributor
 * URL override and then calls the restart action given to Initalize. Initalize must run first, or
 * the commands store the URL without restarting.
 */
using QuateRen.PelraNex.Mobile.Common.Cache;
using QuateRen.PelraNex.Mobile.Common.Constans;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Providers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;

namespace QuateRen.PelraNex.Mobile.Common.ViewModels
{
    /// <summary>
    /// The device administration screen: shows the device's settings and chooses the distributor
    /// server. A new server takes effect through the restart action.
    /// </summary>
    public class DeviceAdministratorViewModel : ViewModel
    {
        /// <summary>
        /// Resolved once when the view model is created; every connection property below reads from
        /// it on each get.
        /// </summary>
        private readonly PreferenceCacheBase _preferenceCache = Resolver.Resolve<PreferenceCacheBase>();
        private Action _restartAppAction;
        private string _firebaseToken;
        private View _appSpecificControls;

        public string DeviceID => Resolver.Resolve<DeviceManager>()?.GetUniqueDeviceID();
        public string OSVersion => $"{DeviceInfo.Platform} {DeviceInfo.VersionString}";
        public string AppVersion => $"{AppInfo.VersionString} ({AppInfo.BuildString})";
        public long BrandId => CommonMobileConstans.TaxiBrandID;
        /// <summary>
        /// Falls back to the built-in default URL when no override is stored.
        /// </summary>
        public string DistributorUrl => _preferenceCache.OverridenDistributorServerUrl ?? CommonMobileConstans.DefaultDistributorServerUrl;
        public string LastConnectedAPIServer => _preferenceCache.LastDistributedAPIServer;
        public string LastConnectedSignalRServer => _preferenceCache.LastSignalRServer;
        public string LastUserName => _preferenceCache.UserName;

        public string FirebaseToken
        {
            get => _firebaseToken;
            set => SetProperty(ref _firebaseToken, value);
        }

        public View AppSpecificControls
        {
            get => _appSpecificControls;
            set => SetProperty(ref _appSpecificControls, value);
        }

        public Command ConfigureToProductionCommand => new(() => ConfigureDistributor(CommonMobileConstans.DistributorServerProduction));
        public Command ConfigureToDevTestCommand => new(() => ConfigureDistributor(CommonMobileConstans.DistributorServerDevTest));
        public Command ConfigureToBuildCommand => new(() => ConfigureDistributor(CommonMobileConstans.DefaultDistributorServerUrl));
        public Command ConfigureToCustomURLCommand => new(async () =>
        {
            string url = await DialogHelper.DisplayTextEnterPopup("Custom URL", DistributorUrl, "OK",
                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("DeviceAdministrationScreenPasswordEnterBack"));
            // Only an absolute URI is accepted; text that is not one, including null, fails
            // TryCreate and leaves the setting unchanged.
            if (Uri.TryCreate(url, UriKind.Absolute, out _))
            {
                ConfigureDistributor(url);
            }
        });

        /// <summary>
        /// appSpecificView, when given, is a View type the app adds to the screen.
        /// </summary>
        public async void Initalize(Type appSpecificView, Action restartAppAction)
        {
            // Exceptions from an async void method cannot reach the caller, so they are caught and
            // reported here.
            try
            {
                // Stored first, so the restart action is in place even if the later steps fail.
                _restartAppAction = restartAppAction;
                // The given type needs a constructor without parameters and must derive from View;
                // otherwise creation or the cast throws, and the Firebase token is not fetched.
                AppSpecificControls = appSpecificView == null ? null : (View)Activator.CreateInstance(appSpecificView);
                FirebaseToken = await FirebaseTokenProvider.GetFirebaseToken();
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(DeviceAdministratorViewModel)} at {nameof(Initalize)}: exception occured.", "DeviceAdministratorViewModelInitFail");
            }
        }

        private void ConfigureDistributor(string url)
        {
            // Saves the URL before invoking the restart, so the URL is stored by the time the
            // restart runs.
            _preferenceCache.SetOverridenDistributorServerUrl(url);
            _restartAppAction?.Invoke();
        }
    }
}
