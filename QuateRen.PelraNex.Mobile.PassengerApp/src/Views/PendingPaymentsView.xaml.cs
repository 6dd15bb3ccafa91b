/*
 * Code-behind for a compiled XAML view derived from ViewBase; construction only loads its markup.
 */
using QuateRen.PelraNex.Mobile.Common.Views;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PendingPaymentsView : ViewBase
{
	public PendingPaymentsView()
	{
		// Named XAML elements stay null until this call creates them.
		InitializeComponent();
	}
}
