/*
 * Code-behind for a XAML view built on ViewBase; construction loads its markup.
 */
using QuateRen.PelraNex.Mobile.Common.Views;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class FavouriteAddressManagerView : ViewBase
{
	public FavouriteAddressManagerView() : base()
	{
		InitializeComponent();
	}
}
