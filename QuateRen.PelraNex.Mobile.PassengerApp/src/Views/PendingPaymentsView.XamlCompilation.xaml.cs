using QuateRen.PelraNex.Mobile.Common.Views;
using Microsoft.Maui.Controls.Xaml;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PendingPaymentsView : ViewBase
{
}
