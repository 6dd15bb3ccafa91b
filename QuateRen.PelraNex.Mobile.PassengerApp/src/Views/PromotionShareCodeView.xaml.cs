/*
 * XAML view code-behind whose construction only loads its markup.
 */
using QuateRen.PelraNex.Mobile.Common.Views;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views
{
    public partial class PromotionShareCodeView : ViewBase
    {
        public PromotionShareCodeView()
        {
            // Named XAML elements stay null until this runs.
            InitializeComponent();
        }
    }
}
