using QuateRen.PelraNex.Mobile.Common.ViewModels;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    public partial class MainScreenViewModel : ViewModel
    {
    }
}
