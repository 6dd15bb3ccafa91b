using QuateRen.PelraNex.Mobile.Common.Views;
using Microsoft.Maui.Controls.Xaml;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreviousRidesList : ViewBase
    {
        /// <summary>
        /// Layout, bindings and tap handling all live in the XAML; this class only loads it.
        /// </summary>
        public PreviousRidesList()
        {
            InitializeComponent();
        }
    }
}
