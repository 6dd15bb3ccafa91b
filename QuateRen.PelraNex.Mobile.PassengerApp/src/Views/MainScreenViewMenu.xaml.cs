/*
 * Code-behind for a content page whose constructor only loads its XAML-defined layout.
 */
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class MainScreenViewMenu : ContentPage
{
    public MainScreenViewMenu()
    {
        InitializeComponent();
    }
}
