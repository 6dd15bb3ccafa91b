/*
 * Page navigation hooks. Each receives the previous or next Page, which defaults to null.
 */
using Microsoft.Maui.Controls;

namespace QuateRen.PelraNex.Mobile.Common.Interfaces
{
    public interface INavigationAware
    {
        void OnNavigatingTo<TView>(TView previousView = null) where TView : Page;

        void OnNavigatingFrom<TView>(TView nextView = null) where TView : Page;
    }
}
