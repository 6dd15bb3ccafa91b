/*
 * Code-behind for a ViewBase-derived page that has no logic beyond loading its XAML layout.
 */
using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class PreorderListView : ViewBase
{
    public PreorderListView()
    {
        InitializeComponent();
    }
}
