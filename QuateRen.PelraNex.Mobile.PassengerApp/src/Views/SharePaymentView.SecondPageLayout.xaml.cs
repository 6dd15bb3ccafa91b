/*
 * Builds the share-payment page in code, binding each control to a view-model property by name.
 */
using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class SharePaymentView : ViewBase
{
	public SharePaymentView()
	{
		InitializeComponent();
	}

    /// <summary>
    /// The shell back arrow and the Back button both run the same back command.
    /// </summary>
    private void InitializeComponent()
    {
        var backButtonBehavior = new BackButtonBehavior();
        backButtonBehavior.SetBinding(BackButtonBehavior.CommandProperty, nameof(SharePaymentViewModel.OnBackButtonPressedCommand));
        Shell.SetBackButtonBehavior(this, backButtonBehavior);

        var busyIndicator = new ActivityIndicator();
        busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(SharePaymentViewModel.IsBusy), BindingMode.TwoWay);
        busyIndicator.SetBinding(IsVisibleProperty, nameof(SharePaymentViewModel.IsBusy));

        var backButton = new Button { Text = "Back" };
        backButton.SetBinding(Button.CommandProperty, nameof(SharePaymentViewModel.OnBackButtonPressedCommand));

        var sharedFareLabel = new Label();
        sharedFareLabel.SetBinding(Label.TextProperty, nameof(SharePaymentViewModel.SharedFare));

        var currencyLabel = new Label();
        currencyLabel.SetBinding(Label.TextProperty, nameof(SharePaymentViewModel.Currency), BindingMode.TwoWay);

        var shareVariations = new ListView();
        shareVariations.SetBinding(ItemsView<Cell>.ItemsSourceProperty, nameof(SharePaymentViewModel.ShareVariations), BindingMode.TwoWay);
        shareVariations.SetBinding(ListView.SelectedItemProperty, nameof(SharePaymentViewModel.SelectedShareVariation), BindingMode.TwoWay);

        var partners = new ListView();
        partners.SetBinding(ItemsView<Cell>.ItemsSourceProperty, nameof(SharePaymentViewModel.Partners), BindingMode.TwoWay);

        var shareButton = new Button { Text = "Share" };
        shareButton.SetBinding(Button.CommandProperty, nameof(SharePaymentViewModel.ShareCommand));

        var fareLayout = new HorizontalStackLayout
        {
            Children = { sharedFareLabel, currencyLabel }
        };

        Content = new VerticalStackLayout
        {
            Children =
            {
                backButton,
                busyIndicator,
                fareLayout,
                shareVariations,
                partners,
                shareButton
            }
        };
    }
}
