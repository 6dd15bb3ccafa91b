/*
 * Code-behind for a ViewBase page whose constructor only loads its XAML layout.
 */
using QuateRen.PelraNex.Mobile.Common.Views;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class EditB2BPaymentModeView : ViewBase
{
    public EditB2BPaymentModeView()
    {
        InitializeComponent();
    }
}
