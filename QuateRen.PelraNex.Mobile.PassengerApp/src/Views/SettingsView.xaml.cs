/*
 * Code-behind for the settings page, a ViewBase with no added logic.
 */
using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class SettingsView : ViewBase
{
    public SettingsView()
    {
        // Builds the controls declared in the paired XAML markup.
        InitializeComponent();
    }
}
