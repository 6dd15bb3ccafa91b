/*
 * Builds in code the card for one ride-share invitation, with a title and explanation, the
 * inviter's name and phone, from and to addresses, arrival time, split fare with currency, and
 * accept and refuse buttons above a separator. Data labels bind to the card's own binding context.
 * Both button commands are looked up on the view's binding context and receive the card's
 * invitation id. Translate turns translation keys into bindings for the fixed texts, and
 * CreateAddressGrid builds both address rows.
 */
using QuateRen.PelraNex.Mobile.Common.Converters;
using QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions;
using QuateRen.PelraNex.Mobile.Common.Views;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class PendingPaymentsView : ViewBase
{
	/// <summary>
	/// Returns a two-row root grid: row 0 holds the content grid and row 1 the separator.
	/// </summary>
	private View CreateRideShareInvitationView()
	{
		var root = new Grid
		{
			RowDefinitions = { new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Auto) },
			Margin = new Thickness(0, 5, 0, 0)
		};

		var content = new Grid
		{
			RowSpacing = 5,
			Padding = new Thickness(10, 5)
		};
		// Nine auto rows, one for each row index 0 to 8 used below; adding an element means
		// raising this count and shifting the later row indices.
		for (int i = 0; i < 9; i++)
		{
			content.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
		}

		var titleLabel = new Label();
		// The title gets no Grid.SetRow, so it stays in the default row 0.
		titleLabel.SetBinding(Label.TextProperty, Translate("PendingPayments_RideShareInvitation"));
		titleLabel.SetDynamicResource(VisualElement.StyleProperty, "StrongBlack");
		content.Children.Add(titleLabel);

		var invitationTextLabel = new Label();
		invitationTextLabel.SetBinding(Label.TextProperty, Translate("PendingPayments_RideShareInvitationText"));
		invitationTextLabel.SetDynamicResource(VisualElement.StyleProperty, "SmallGray");
		Grid.SetRow(invitationTextLabel, 1);
		content.Children.Add(invitationTextLabel);

		var inviterNameLayout = new HorizontalStackLayout();
		Grid.SetRow(inviterNameLayout, 2);
		var inviterNameCaption = new Label();
		inviterNameCaption.SetBinding(Label.TextProperty, Translate("PendingPayments_InviterName"));
		inviterNameCaption.SetDynamicResource(VisualElement.StyleProperty, "SmallGray");
		inviterNameLayout.Children.Add(inviterNameCaption);
		var inviterNameLabel = new Label();
		// Bound directly to the card's context, unlike the caption before it, which is a
		// translated key.
		inviterNameLabel.SetBinding(Label.TextProperty, new Binding("InviterFullName"));
		inviterNameLabel.SetDynamicResource(VisualElement.StyleProperty, "SmallGray");
		inviterNameLayout.Children.Add(inviterNameLabel);
		content.Children.Add(inviterNameLayout);

		var inviterPhoneLayout = new HorizontalStackLayout();
		Grid.SetRow(inviterPhoneLayout, 3);
		var inviterPhoneCaption = new Label();
		inviterPhoneCaption.SetBinding(Label.TextProperty, Translate("PendingPayments_InviterPhoneNumber"));
		inviterPhoneCaption.SetDynamicResource(VisualElement.StyleProperty, "SmallGray");
		inviterPhoneLayout.Children.Add(inviterPhoneCaption);
		var inviterPhoneLabel = new Label();
		inviterPhoneLabel.SetBinding(Label.TextProperty, new Binding("InviterPhoneNumber"));
		inviterPhoneLabel.SetDynamicResource(VisualElement.StyleProperty, "SmallGray");
		inviterPhoneLayout.Children.Add(inviterPhoneLabel);
		content.Children.Add(inviterPhoneLayout);

		// The icon file and the property path are the only differences between the two address
		// rows.
		var fromAddressGrid = CreateAddressGrid("fromaddress_dot.png", "FromAddress");
		Grid.SetRow(fromAddressGrid, 4);
		content.Children.Add(fromAddressGrid);

		var toAddressGrid = CreateAddressGrid("toaddress_dot.png", "ToAddress");
		Grid.SetRow(toAddressGrid, 5);
		content.Children.Add(toAddressGrid);

		var arrivalTimeLabel = new Label();
		// FromAddressArrivalTime is turned into display text by DateTimeToStringConverter rather
		// than shown raw.
		arrivalTimeLabel.SetBinding(Label.TextProperty, new Binding("FromAddressArrivalTime", converter: new DateTimeToStringConverter()));
		arrivalTimeLabel.SetDynamicResource(VisualElement.StyleProperty, "SmallGray");
		Grid.SetRow(arrivalTimeLabel, 6);
		content.Children.Add(arrivalTimeLabel);

		// Fare and currency sit side by side, 5 units apart, both in the larger style.
		var fareLayout = new HorizontalStackLayout { Spacing = 5 };
		Grid.SetRow(fareLayout, 7);
		var fareLabel = new Label();
		fareLabel.SetBinding(Label.TextProperty, new Binding("SplittedFare"));
		fareLabel.SetDynamicResource(VisualElement.StyleProperty, "BigBlack");
		fareLayout.Children.Add(fareLabel);
		var currencyLabel = new Label();
		currencyLabel.SetBinding(Label.TextProperty, new Binding("Currency"));
		currencyLabel.SetDynamicResource(VisualElement.StyleProperty, "BigBlack");
		fareLayout.Children.Add(currencyLabel);
		content.Children.Add(fareLayout);

		var buttonsGrid = new Grid
		{
			ColumnDefinitions = { new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Star) },
			ColumnSpacing = 10
		};
		Grid.SetRow(buttonsGrid, 8);

		var acceptButton = new Button();
		acceptButton.SetBinding(Button.TextProperty, Translate("PendingPayments_Accept"));
		// With source set to this, the path is resolved against the view, so the command comes
		// from the view's BindingContext and not from the card's own context.
		acceptButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.AcceptShareInvitationCommand", source: this));
		// The parameter has no source, so it reads RideShareInvitationId from the card's context
		// and tells the shared command which invitation was accepted.
		acceptButton.SetBinding(Button.CommandParameterProperty, new Binding("RideShareInvitationId"));
		Grid.SetColumn(acceptButton, 0);
		buttonsGrid.Children.Add(acceptButton);

		var refuseButton = new Button();
		refuseButton.SetBinding(Button.TextProperty, Translate("PendingPayments_Refuse"));
		refuseButton.SetDynamicResource(VisualElement.StyleProperty, "Destructive");
		// Same routing as accept: the view's command, with the card's invitation id as parameter
		// below.
		refuseButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.RefuseShareInvitationCommand", source: this));
		refuseButton.SetBinding(Button.CommandParameterProperty, new Binding("RideShareInvitationId"));
		Grid.SetColumn(refuseButton, 1);
		buttonsGrid.Children.Add(refuseButton);

		content.Children.Add(buttonsGrid);
		root.Children.Add(content);

		// Sits in root row 1 and is pushed 10 units below the content by its top margin.
		var separator = new BoxView
		{
			Margin = new Thickness(0, 10, 0, 0),
			VerticalOptions = LayoutOptions.End,
			HorizontalOptions = LayoutOptions.Fill
		};
		separator.SetDynamicResource(VisualElement.StyleProperty, "Separator");
		Grid.SetRow(separator, 1);
		root.Children.Add(separator);

		return root;
	}

	/// <summary>
	/// Builds a two-column row: a 14 by 14 icon in an auto-width column, then the address label in
	/// the remaining star column.
	/// </summary>
	private static Grid CreateAddressGrid(string iconFile, string addressPath)
	{
		var grid = new Grid
		{
			ColumnDefinitions = { new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star) },
			ColumnSpacing = 10
		};

		var icon = new Image
		{
			Source = ImageSource.FromFile(iconFile),
			HeightRequest = 14,
			WidthRequest = 14,
			HorizontalOptions = LayoutOptions.Center,
			VerticalOptions = LayoutOptions.Center
		};
		grid.Children.Add(icon);

		var addressLabel = new Label { VerticalOptions = LayoutOptions.Center };
		// addressPath names a property on the card's context, and AddressToStringConverter turns
		// it into text.
		addressLabel.SetBinding(Label.TextProperty, new Binding(addressPath, converter: new AddressToStringConverter()));
		addressLabel.SetDynamicResource(VisualElement.StyleProperty, "SmallBlack");
		Grid.SetColumn(addressLabel, 1);
		grid.Children.Add(addressLabel);

		return grid;
	}

	/// <summary>
	/// Wraps TranslateMarkupExtension so code-built views can get the same translated-text binding
	/// that XAML would.
	/// </summary>
	private static BindingBase Translate(string translationKey)
	{
		var extension = new TranslateMarkupExtension { TranslationKey = translationKey };
		// Calls the IMarkupExtension<BindingBase> ProvideValue so the result is typed as a
		// BindingBase, and passes null as the service provider.
		return ((IMarkupExtension<BindingBase>)extension).ProvideValue(null);
	}
}
