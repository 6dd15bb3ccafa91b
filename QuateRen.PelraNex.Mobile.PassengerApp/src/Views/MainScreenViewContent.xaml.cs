using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.Mobile.PassengerApp.UserControls;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MainScreenViewContent : ViewBase
{
    public MainScreenViewContent()
    {
        InitializeComponent();
        VoucherList.ItemTemplate = new DataTemplate(CreateVoucherItemView);
    }

    /// <summary>
    /// The bubble the from-address pin image is drawn from; null while the layout holds none.
    /// </summary>
    public FromAddressBubble? GetFromAddressBubble()
    {
        return this.GetVisualTreeDescendants().OfType<FromAddressBubble>().FirstOrDefault();
    }
}
