/*
 * Builds, in code, the list item layout for a driver fare modification in the pending payments
 * view. The card shows a title, a description, the from and to addresses, the arrival time, the
 * driver's name, the original and new fares, and accept/refuse buttons, with a separator below it.
 * CreateDriverFareModificationTemplate wraps the view factory in a DataTemplate. The helpers build
 * labels whose text comes either from a translation binding or from a path on the list item, and
 * they look up styles in the view's resources first, then in the application's. Item fields bind
 * to the list item, while the button commands bind back to this view's own BindingContext.
 */
using QuateRen.PelraNex.Mobile.Common.Converters;
using QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions;
using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class PendingPaymentsView : ViewBase
{
	private DataTemplate CreateDriverFareModificationTemplate()
	{
		// The template is given a factory method rather than a built view, so each realized item
		// gets its own new control tree and no controls are shared between items.
		return new DataTemplate(CreateDriverFareModificationView);
	}

	private View CreateDriverFareModificationView()
	{
		// The outer grid puts the content in row 0 and the separator in row 1.
		var root = new Grid
		{
			RowDefinitions = new RowDefinitionCollection(
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto)),
			Margin = new Thickness(0, 5, 0, 0)
		};

		// There are nine auto rows, one for each element, and the code below assigns them indices
		// 0 to 8. Inserting an element means adding a RowDefinition and shifting every later
		// Grid.SetRow index.
		var content = new Grid
		{
			RowDefinitions = new RowDefinitionCollection(
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto)),
			RowSpacing = 5,
			Padding = new Thickness(10, 5)
		};

		// No Grid.SetRow call is made here, so the title stays in the default row 0.
		var titleLabel = CreateTranslatedLabel("PendingPayments_DriverFareModification", "StrongBlack");
		content.Children.Add(titleLabel);

		var descriptionLabel = CreateTranslatedLabel("PendingPayments_DriverFareModificationText", "SmallGray");
		Grid.SetRow(descriptionLabel, 1);
		content.Children.Add(descriptionLabel);

		var fromAddressGrid = CreateAddressRow("fromaddress_dot.png", "FromAddress");
		Grid.SetRow(fromAddressGrid, 2);
		content.Children.Add(fromAddressGrid);

		var toAddressGrid = CreateAddressRow("toaddress_dot.png", "ToAddress");
		Grid.SetRow(toAddressGrid, 3);
		content.Children.Add(toAddressGrid);

		var arrivalTimeLabel = CreateBoundLabel("FromAddressArrivalTime", "SmallGray", new DateTimeToStringConverter());
		Grid.SetRow(arrivalTimeLabel, 4);
		content.Children.Add(arrivalTimeLabel);

		var driverStack = new HorizontalStackLayout { Spacing = 5 };
		Grid.SetRow(driverStack, 5);
		driverStack.Children.Add(CreateTranslatedLabel("PendingPayments_DriverName", "SmallGray"));
		// A horizontal stack lays out children in the order they are added, so the last name
		// appears before the first name.
		driverStack.Children.Add(CreateBoundLabel("Driver.LastName", "SmallGray"));
		driverStack.Children.Add(CreateBoundLabel("Driver.FirstName", "SmallGray"));
		content.Children.Add(driverStack);

		var originalFareStack = new HorizontalStackLayout { Spacing = 5 };
		Grid.SetRow(originalFareStack, 6);
		originalFareStack.Children.Add(CreateTranslatedLabel("PendingPayments_OriginalFare", "SmallGray"));
		originalFareStack.Children.Add(CreateBoundLabel("OriginalFare", "SmallGray"));
		originalFareStack.Children.Add(CreateBoundLabel("Currency", "SmallGray"));
		content.Children.Add(originalFareStack);

		var newFareStack = new HorizontalStackLayout { Spacing = 5 };
		Grid.SetRow(newFareStack, 7);
		newFareStack.Children.Add(CreateTranslatedLabel("PendingPayments_NewFare", "BigBlack"));
		newFareStack.Children.Add(CreateBoundLabel("NewFare", "BigBlack"));
		newFareStack.Children.Add(CreateBoundLabel("Currency", "BigBlack"));
		content.Children.Add(newFareStack);

		var buttonGrid = new Grid
		{
			ColumnDefinitions = new ColumnDefinitionCollection(
				new ColumnDefinition(GridLength.Star),
				new ColumnDefinition(GridLength.Star)),
			ColumnSpacing = 5
		};
		Grid.SetRow(buttonGrid, 8);

		var acceptButton = new Button();
		acceptButton.SetBinding(Button.TextProperty, Translate("PendingPayments_Accept"));
		// With source: this, the path goes through the view's BindingContext, because the
		// template's own BindingContext is the item. The parameter binding has no source, so it
		// reads RideSerialNumber from the item.
		acceptButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.AcceptRideComplaintCommand", source: this));
		acceptButton.SetBinding(Button.CommandParameterProperty, new Binding("RideSerialNumber"));
		Grid.SetColumn(acceptButton, 0);
		buttonGrid.Children.Add(acceptButton);

		var refuseButton = new Button();
		refuseButton.SetBinding(Button.TextProperty, Translate("PendingPayments_Refuse"));
		// GetStyle returns null when the key is not found, and in that case the button is left
		// with no explicit style.
		refuseButton.Style = GetStyle("Destructive");
		refuseButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.RefuseRideComplaintCommand", source: this));
		refuseButton.SetBinding(Button.CommandParameterProperty, new Binding("RideSerialNumber"));
		Grid.SetColumn(refuseButton, 1);
		buttonGrid.Children.Add(refuseButton);

		content.Children.Add(buttonGrid);
		root.Children.Add(content);

		// VerticalOptions End pins the separator to the bottom of row 1, and the top margin of 10
		// keeps it apart from the buttons.
		var separator = new BoxView
		{
			Style = GetStyle("Separator"),
			Margin = new Thickness(0, 10, 0, 0),
			VerticalOptions = LayoutOptions.End,
			HorizontalOptions = LayoutOptions.Fill
		};
		Grid.SetRow(separator, 1);
		root.Children.Add(separator);

		return root;
	}

	/// <summary>
	/// The dot image has a fixed size of 14 by 14 in the auto column, and the address fills the
	/// star column. addressPath is a binding path on the item, and its value is rendered through
	/// AddressToStringConverter.
	/// </summary>
	private Grid CreateAddressRow(string dotImage, string addressPath)
	{
		var grid = new Grid
		{
			ColumnDefinitions = new ColumnDefinitionCollection(
				new ColumnDefinition(GridLength.Auto),
				new ColumnDefinition(GridLength.Star)),
			ColumnSpacing = 10
		};

		grid.Children.Add(new Image
		{
			Source = ImageSource.FromFile(dotImage),
			HeightRequest = 14,
			WidthRequest = 14,
			HorizontalOptions = LayoutOptions.Center,
			VerticalOptions = LayoutOptions.Center
		});

		var addressLabel = CreateBoundLabel(addressPath, "SmallBlack", new AddressToStringConverter());
		Grid.SetColumn(addressLabel, 1);
		addressLabel.VerticalOptions = LayoutOptions.Center;
		grid.Children.Add(addressLabel);

		return grid;
	}

	private Label CreateTranslatedLabel(string translationKey, string styleKey)
	{
		var label = new Label();
		// Translate returns a binding, so the text follows that binding instead of being a fixed
		// string.
		label.SetBinding(Label.TextProperty, Translate(translationKey));
		label.Style = GetStyle(styleKey);
		return label;
	}

	private Label CreateBoundLabel(string path, string styleKey, IValueConverter converter = null)
	{
		var label = new Label();
		// Without a source, the path resolves against the item that the label inherits as its
		// context. A null converter passes the value through unconverted.
		label.SetBinding(Label.TextProperty, new Binding(path, converter: converter));
		label.Style = GetStyle(styleKey);
		return label;
	}

	private Style GetStyle(string key)
	{
		// The view's resources win over the application's. A key that is found here but is not a
		// Style returns null, without falling back to the application resources.
		if (Resources.TryGetValue(key, out var value))
			return value as Style;
		// The null check on Application.Current avoids a null dereference when no application
		// instance is available.
		if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
			return value as Style;
		return null;
	}
}
