/*
 * Builds the page from its XAML and spins RollButton one full turn when a button is clicked.
 */
using QuateRen.PelraNex.Mobile.Common.ViewModels;

namespace QuateRen.PelraNex.Mobile.Common.Views;

public partial class DeviceAdministratorView : ContentPage
{
	public DeviceAdministratorView()
	{
		InitializeComponent();
	}

    private void Button_Clicked(object sender, EventArgs e)
    {
        // The 360 target is an absolute angle reached over 2400 ms, so clicks after the first no
        // longer visibly turn it.
        RollButton.RotateTo(360, 2400, Easing.Linear);
    }
}
