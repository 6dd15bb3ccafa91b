/*
 * Base view model contract with a navigation service, a ViewModelNavigation and a settable IsBusy
 * flag.
 */
using QuateRen.PelraNex.Mobile.Common.Managers;

namespace QuateRen.PelraNex.Mobile.Common.Interfaces
{
    public interface IViewModel
    {
        INavigationService NavigationService { get; set; }

        ViewModelNavigation Navigation { get; set; }

        bool IsBusy { get; set; }
    }
}
