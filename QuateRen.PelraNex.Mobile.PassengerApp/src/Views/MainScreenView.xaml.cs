/*
 * Shows or hides the main screen's flyout menu when a MainScreenViewModel sends the matching
 * MessagingCenter message.
 */
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class MainScreenView : FlyoutPage
{
    public MainScreenView()
    {
        InitializeComponent();

        // Message names must match the sender's strings exactly, or the flyout never changes.
        MessagingCenter.Instance.Subscribe<MainScreenViewModel>(this, "PRESENT_HAMBURGERMENU", (x) =>
        {
            this.IsPresented = true;
        });
        MessagingCenter.Instance.Subscribe<MainScreenViewModel>(this, "UNPRESENT_HAMBURGERMENU", (x) =>
        {
            this.IsPresented = false;
        });
    }
}
