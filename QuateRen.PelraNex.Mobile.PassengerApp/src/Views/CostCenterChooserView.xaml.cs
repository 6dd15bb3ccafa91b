/*
 * Code-behind for a ViewBase-derived view whose constructor only builds the layout declared in its
 * XAML.
 */
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.Common.Views;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class CostCenterChooserView : ViewBase
{
	public CostCenterChooserView()
	{
		// Named controls from the markup stay null until this call has run.
		InitializeComponent();
	}
}
