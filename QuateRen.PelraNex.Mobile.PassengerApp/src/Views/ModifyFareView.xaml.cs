/*
 * Builds the page's XAML-declared layout on construction and adds no further behavior.
 */
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
using QuateRen.PelraNex.Mobile.Common.Views;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class ModifyFareView : ViewBase
{
	public ModifyFareView()
	{
		InitializeComponent();
	}
}
