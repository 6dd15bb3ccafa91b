using Microsoft.Maui.Devices.Sensors;
using QuateRen.PelraNex.Mobile.Common.ViewModels.TermsAndConditions;

namespace QuateRen.PelraNex.Mobile.Common.Managers
{
    /// <summary>
    /// Base of the app's terms-and-conditions processors: the shown active and next terms, the
    /// device location the terms are asked for, and each processor drops its own event subscribers.
    /// </summary>
    public abstract class TermsAndConditionsProcessorBase
    {
        protected TermsAndConditionsViewModel? _activeTermsAndConditionsViewModel;
        protected TermsAndConditionsViewModel? _nextTermsAndConditionsViewModel;

        /// <summary>
        /// The last known location, or the last stored one when the device knows none.
        /// </summary>
        protected async Task<Location> GetLocation()
        {
            var locationManager = IOC.Resolver.Resolve<LocationManager>();
            return await locationManager.GetLastKnownLocation() ?? locationManager.GetLastStoredPosition();
        }

        protected abstract void UnsubscribeFromEvents();
    }
}
