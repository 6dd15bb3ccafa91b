/*
 * Code-behind for a ViewBase-derived view; the constructor only loads its XAML-declared layout.
 */
using QuateRen.PelraNex.Mobile.Common.Views;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class HelpView : ViewBase
{
	public HelpView()
	{
		InitializeComponent();
	}
}
