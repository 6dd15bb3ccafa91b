/*
 * A ViewBase page whose XAML is compiled at build time; it adds no logic.
 */
using QuateRen.PelraNex.Mobile.Common.Views;
using Microsoft.Maui.Controls.Xaml;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class EditPaymentModeView : ViewBase
{
    public EditPaymentModeView()
    {
        // Creates the controls declared in XAML; without this call the page stays empty.
        InitializeComponent();
    }
}
