
/*
 * Code-behind whose constructor builds the view from its paired XAML markup.
 */
namespace QuateRen.PelraNex.Mobile.PassengerApp.Views.Popups;

public partial class UnpaidRideBankTransferPopup
{
	public UnpaidRideBankTransferPopup()
	{
		InitializeComponent();
	}
}
