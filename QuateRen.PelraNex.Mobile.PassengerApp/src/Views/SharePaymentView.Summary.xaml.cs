using QuateRen.PelraNex.Mobile.Common.Views;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

/// <summary>
/// *** XAML View ***
/// </summary>
public partial class SharePaymentView : ViewBase
{
}
