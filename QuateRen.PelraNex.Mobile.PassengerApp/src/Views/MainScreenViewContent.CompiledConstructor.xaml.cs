/*
 * Code-behind for a view whose XAML is compiled at build time.
 */
using QuateRen.PelraNex.Mobile.Common.Views;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MainScreenViewContent : ViewBase
{
	public MainScreenViewContent()
	{
		// Builds the XAML-declared elements; they stay unset until this runs.
		InitializeComponent();
	}
}
