/*
 * Base class holding the navigation services, the busy flag and lifecycle hooks. Subscribe and
 * Unsubscribe attach and detach OnApplicationResumed to the static resume event, and the lock
 * methods pair IsBusy with the loading popup.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;

namespace QuateRen.PelraNex.Mobile.Common.ViewModels
{
    /// <summary>
    /// Base of every view model. While subscribed it receives OnApplicationResumed.
    /// </summary>
    public class ViewModel : ObservableObject, IViewModel
    {
        private bool _isBusy;

        public INavigationService NavigationService { get; set; }

        public ViewModelNavigation Navigation { get; set; }

        public bool IsBusy
        {
            get => _isBusy;
            set => SetProperty(ref _isBusy, value);
        }

        public bool IsSubscribed { get; private set; }

        public virtual void Subscribe()
        {
            // The static event keeps this view model reachable until Unsubscribe runs, and calling
            // Subscribe twice adds the handler twice.
            ApplicationLifeCycleManager.ApplicationResumed += OnApplicationResumed;
            IsSubscribed = true;
        }

        public virtual void Unsubscribe()
        {
            ApplicationLifeCycleManager.ApplicationResumed -= OnApplicationResumed;
            IsSubscribed = false;
        }

        public virtual void OnViewAppearing()
        {
        }

        public virtual void OnViewDisappearing()
        {
        }

        public virtual void OnApplicationResumed()
        {
        }

        /// <summary>
        /// Marks the view model busy and covers the screen with the loading popup.
        /// </summary>
        public async Task LockUserInterfaceAsync()
        {
            // IsBusy is set before awaiting the popup, so bound views react at once.
            IsBusy = true;
            await DialogHelper.BlockUserInterfaceAsync();
        }

        public async Task UnlockUserInterfaceAsync()
        {
            // Mirrors the lock order: the flag clears first, then the popup is removed.
            IsBusy = false;
            await DialogHelper.UnblockUserInterfaceAsync();
        }
    }
}
