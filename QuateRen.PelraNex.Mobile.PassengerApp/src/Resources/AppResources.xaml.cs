/*
 * Code-behind that loads this type's build-compiled XAML content.
 */
using Microsoft.Maui.Controls.Xaml;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Resources;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AppResources
{
    public AppResources()
	{
        // Without this call, the XAML-declared content is never loaded.
        InitializeComponent();
	}
}
