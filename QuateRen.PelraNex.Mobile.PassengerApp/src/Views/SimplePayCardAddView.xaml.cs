/*
 * Code-behind that hands each WebView navigation URL to the bound view model's command, when that
 * command accepts it.
 */
using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class SimplePayCardAddView : ViewBase
{
    public SimplePayCardAddView()
	{
		InitializeComponent();
	}

	private void WebView_Navigating(object sender, WebNavigatingEventArgs e)
    {
        if(BindingContext is SimplePayCardAddViewModel vmodel)
        {
            // A null command counts as not executable, so the URL is then ignored.
            if (vmodel.OnWebViewNavigatingCommand?.CanExecute(e.Url) ?? false)
            {
                vmodel.OnWebViewNavigatingCommand?.Execute(e.Url);
            }
        }
    }
}
