/*
 * Page abstraction with a Navigation property, a settable binding context, navigation hooks that
 * take the neighbouring page, and ToNativePage, which returns an object.
 */
using Microsoft.Maui.Controls;

namespace QuateRen.PelraNex.Mobile.Common.Interfaces
{
    public interface IPage
    {
        INavigation Navigation { get; }

        object BindingContext { get; set; }

        void NavigatingTo(IPage previousPage, object argument);

        void NavigatingFrom(IPage nextPage);

        object ToNativePage();
    }
}
