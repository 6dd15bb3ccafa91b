/*
 * Code-behind for a Mopups popup page that only loads its XAML layout.
 */
using Mopups.Pages;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views.Popups;

public partial class UnpaidRidePopup : PopupPage
{
    public UnpaidRidePopup()
    {
        InitializeComponent();
    }
}
