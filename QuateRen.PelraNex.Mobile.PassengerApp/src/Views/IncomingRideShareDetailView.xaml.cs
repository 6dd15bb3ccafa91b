/*
 * Code-behind for a ViewBase-derived view; its only added logic loads the XAML-declared layout.
 */
using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class IncomingRideShareDetailView : ViewBase
{
    public IncomingRideShareDetailView()
    {
        // Builds the controls declared in the paired XAML.
        InitializeComponent();
    }
}
