/*
 * Code-behind whose constructor builds this page's layout from its XAML markup.
 */
using QuateRen.PelraNex.Mobile.Common.Views;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class PromotionsView : ViewBase
{
	public PromotionsView()
	{
		InitializeComponent();
	}
}
