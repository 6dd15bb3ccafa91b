/*
 * Task-returning navigation hooks whose previous or next Page argument defaults to null.
 */
using System.Threading.Tasks;
using Microsoft.Maui.Controls;

namespace QuateRen.PelraNex.Mobile.Common.Interfaces
{
    public interface INavigationAwareAsync
    {
        Task OnNavigatingToAsync<TView>(TView previousView = null) where TView : Page;

        Task OnNavigatingFromAsync<TView>(TView nextView = null) where TView : Page;
    }
}
