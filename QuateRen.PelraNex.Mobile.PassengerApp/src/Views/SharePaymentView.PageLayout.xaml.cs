/*
 * Builds the shared-payment page in code, with a header, a scrolling fare, passenger picker and
 * partner list, and a share button, all bound to view-model properties and commands; the page is
 * disabled while IsBusy is true.
 */
using QuateRen.PelraNex.Mobile.Common.Converters;
using QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions;
using QuateRen.PelraNex.Mobile.Common.UserControls;
using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
using Microsoft.Maui.Controls.Xaml;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SharePaymentView : ViewBase
{
	private void InitializeComponent()
	{
		SetBinding(IsEnabledProperty, new Binding("IsBusy", converter: new InverseBoolConverter()));
		SetValue(ViewBase.OverrideBackButtonPressProperty, true);
		this.SetBinding(ViewBase.BackButtonPressedCommandProperty, "OnBackButtonPressedCommand");
		Title = "SharePaymentView";

		var grid = new Grid
		{
			RowDefinitions =
			{
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Star),
				new RowDefinition(GridLength.Auto)
			}
		};

		var header = new Header();
		header.SetBinding(Header.TitleProperty, Translate("SharePayment_Title"));
		header.SetBinding(Header.BackButtonCommandProperty, "OnBackButtonPressedCommand");
		grid.Children.Add(header);

		var scrollView = new ScrollView();
		Grid.SetRow(scrollView, 1);

		var content = new VerticalStackLayout { Spacing = 10 };

		var fareBorder = new Border
		{
			Style = (Style)FindResource("Container"),
			Padding = new Thickness(10, 5, 10, 10)
		};
		var fareStack = new VerticalStackLayout { Spacing = 5 };

		var fareTitle = new Label();
		fareTitle.SetBinding(Label.TextProperty, Translate("SharePayment_FareForOnePerson"));
		fareTitle.Style = (Style)FindResource("SmallGray");
		fareStack.Children.Add(fareTitle);

		var fareRow = new HorizontalStackLayout { Spacing = 5 };

		var fareLabel = new Label();
		fareLabel.SetBinding(Label.TextProperty, "SharedFare");
		fareLabel.Style = (Style)FindResource("StrongBlack");
		fareLabel.TextColor = (Color)FindResource("BirdieGreen");
		fareRow.Children.Add(fareLabel);

		var currencyLabel = new Label();
		currencyLabel.SetBinding(Label.TextProperty, "Currency");
		currencyLabel.Style = (Style)FindResource("StrongBlack");
		currencyLabel.TextColor = (Color)FindResource("BirdieGreen");
		fareRow.Children.Add(currencyLabel);

		fareStack.Children.Add(fareRow);
		fareBorder.Content = fareStack;
		content.Children.Add(fareBorder);

		var passengerNumberLabel = new Label();
		passengerNumberLabel.SetBinding(Label.TextProperty, Translate("BirdieV2_SharePayment_PassengerNumberSelectDesc"));
		passengerNumberLabel.Style = (Style)FindResource("SmallGray");
		content.Children.Add(passengerNumberLabel);

		var shareVariationPicker = new CustomPicker();
		shareVariationPicker.ItemDisplayBinding = new Binding("PassengerNumber");
		shareVariationPicker.SetBinding(Picker.ItemsSourceProperty, "ShareVariations");
		shareVariationPicker.SetBinding(Picker.SelectedItemProperty, "SelectedShareVariation");
		content.Children.Add(shareVariationPicker);

		var partnersBorder = new Border
		{
			Style = (Style)FindResource("Container"),
			Margin = new Thickness(0, 20),
			Padding = new Thickness(10, 5, 10, 0)
		};
		var partnersStack = new VerticalStackLayout();
		partnersStack.SetBinding(BindableLayout.ItemsSourceProperty, "Partners");
		BindableLayout.SetItemTemplate(partnersStack, CreateSharedPaymentPartnerTemplate());
		partnersBorder.Content = partnersStack;
		content.Children.Add(partnersBorder);

		scrollView.Content = content;
		grid.Children.Add(scrollView);

		var shareButton = new Button();
		shareButton.SetBinding(Button.TextProperty, Translate("SharePayment_ShareFare"));
		Grid.SetRow(shareButton, 2);
		shareButton.SetBinding(Button.CommandProperty, "ShareCommand");
		grid.Children.Add(shareButton);

		Content = grid;
	}

	private static BindingBase Translate(string key)
	{
		// Runs the translation markup extension directly, with no service provider, to get its
		// binding.
		return ((IMarkupExtension<BindingBase>)new TranslateMarkupExtension { TranslationKey = key }).ProvideValue(null);
	}

	private static object FindResource(string key)
	{
		// Returns null when there is no current application or the key is missing.
		return Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value) ? value : null;
	}
}
