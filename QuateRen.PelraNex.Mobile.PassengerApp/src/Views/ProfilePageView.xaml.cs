/*
 * Code-behind for the profile page view; its constructor only loads the XAML-defined layout.
 */
using QuateRen.PelraNex.Mobile.Common.Views;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class ProfilePageView : ViewBase
{
	public ProfilePageView()
	{
		InitializeComponent();
	}
}
