/*
 * Builds, in code, the data template for each share-payment partner row, so the view can render
 * one row per partner item. Each row stacks three alternative layouts in the same cell: an empty
 * prompt, a phone-number editor and a saved-number summary. Each layout's visibility is bound to
 * the item's UIMode, and each is tied to a different mode value. The buttons and the tap route to
 * commands on the page's own BindingContext. Each passes the row's item so the command knows which
 * partner was acted on.
 */
using QuateRen.PelraNex.Mobile.Common.Converters;
using QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions;
using QuateRen.PelraNex.Mobile.Common.UserControls;
using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class SharePaymentView : ViewBase
{
	private DataTemplate CreateSharedPaymentPartnerTemplate()
	{
		// The factory lambda runs once for each realized item, so every row gets its own fresh set
		// of controls and bindings rather than sharing instances.
		return new DataTemplate(() =>
		{
			// Row 0 holds all three mode grids on top of each other, since none of them calls
			// Grid.SetRow. Row 1 holds only the separator.
			var root = new Grid
			{
				RowDefinitions = { new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Auto) },
				Margin = new Thickness(0, 10, 0, 0)
			};

			// Partner without a phone number yet
			var emptyGrid = new Grid
			{
				ColumnDefinitions = { new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star) },
				VerticalOptions = LayoutOptions.Center,
				Padding = new Thickness(10)
			};
			// Which of the three grids shows depends on the converter comparing UIMode with the
			// mode value passed to it here. The other two grids take the Editing and Added values.
			emptyGrid.SetBinding(VisualElement.IsVisibleProperty, CreateUIModeBinding(PassengerAppEnumValues.SharedPaymentPhoneInputUIMode.Empty));

			var editTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			// Inside the template, BindingContext is the partner item. Binding with source: this
			// reaches the page's context, where the commands live.
			editTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.EditButtonTappedCommand", source: this));
			// The "." path passes the partner item itself as the parameter.
			editTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
			emptyGrid.GestureRecognizers.Add(editTap);

			var indexLabel = new Label();
			indexLabel.SetBinding(Label.TextProperty, new Binding("Index"));
			Grid.SetColumn(indexLabel, 0);
			emptyGrid.Children.Add(indexLabel);

			var addLabel = new Label();
			addLabel.SetBinding(Label.TextProperty, Translate("SharePayment_AddNthPhoneNumber"));
			Grid.SetColumn(addLabel, 1);
			emptyGrid.Children.Add(addLabel);

			var arrowLabel = new Label
			{
				Text = ">",
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Center
			};
			arrowLabel.SetDynamicResource(VisualElement.StyleProperty, "SmallGray");
			Grid.SetColumn(arrowLabel, 2);
			emptyGrid.Children.Add(arrowLabel);

			root.Children.Add(emptyGrid);

			// Partner whose phone number is being edited
			var editingGrid = new Grid
			{
				ColumnDefinitions = { new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto) },
				ColumnSpacing = 5,
				Padding = new Thickness(10)
			};
			editingGrid.SetBinding(VisualElement.IsVisibleProperty, CreateUIModeBinding(PassengerAppEnumValues.SharedPaymentPhoneInputUIMode.Editing));

			var phoneCountryPicker = new CustomPicker
			{
				ItemDisplayBinding = new Binding("PhoneNumberArea"),
				HorizontalTextAlignment = TextAlignment.Center
			};
			// The country list comes from the page's context and is shared by all rows. The chosen
			// country is stored on each item.
			phoneCountryPicker.SetBinding(Picker.ItemsSourceProperty, new Binding("BindingContext.AvailablePhoneCountries", source: this));
			phoneCountryPicker.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedPhoneCountry"));
			Grid.SetColumn(phoneCountryPicker, 0);
			editingGrid.Children.Add(phoneCountryPicker);

			var phoneNumberEntry = new CustomEntry();
			phoneNumberEntry.SetBinding(Entry.PlaceholderProperty, Translate("SharePayment_PhoneNumber"));
			// Entry.Text binds two-way by default in MAUI, so typing writes straight into the
			// item's PhoneNumber before Save is pressed.
			phoneNumberEntry.SetBinding(Entry.TextProperty, new Binding("PhoneNumber"));
			phoneNumberEntry.Keyboard = Keyboard.Telephone;
			Grid.SetColumn(phoneNumberEntry, 1);
			editingGrid.Children.Add(phoneNumberEntry);

			var saveButton = new Button { FontSize = 8 };
			saveButton.SetBinding(Button.TextProperty, Translate("BirdieV2_SharePayment_SavePhoneNumber"));
			Grid.SetColumn(saveButton, 2);
			saveButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.SaveButtonTappedCommand", source: this));
			saveButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
			editingGrid.Children.Add(saveButton);

			root.Children.Add(editingGrid);

			// Partner with a saved phone number
			var addedGrid = new Grid
			{
				ColumnDefinitions = { new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star) },
				ColumnSpacing = 5,
				Padding = new Thickness(10)
			};
			addedGrid.SetBinding(VisualElement.IsVisibleProperty, CreateUIModeBinding(PassengerAppEnumValues.SharedPaymentPhoneInputUIMode.Added));

			var areaLabel = new Label();
			// The area shown here reads from the same SelectedPhoneCountry that the editing picker
			// sets.
			areaLabel.SetBinding(Label.TextProperty, new Binding("SelectedPhoneCountry.PhoneNumberArea"));
			Grid.SetColumn(areaLabel, 0);
			addedGrid.Children.Add(areaLabel);

			var phoneNumberLabel = new Label();
			phoneNumberLabel.SetBinding(Label.TextProperty, new Binding("PhoneNumber"));
			Grid.SetColumn(phoneNumberLabel, 1);
			addedGrid.Children.Add(phoneNumberLabel);

			var modifyButton = new Button
			{
				FontSize = 8,
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Center
			};
			modifyButton.SetBinding(Button.TextProperty, Translate("BirdieV2_SharePayment_ModifyPhoneNumber"));
			Grid.SetColumn(modifyButton, 2);
			// Modify uses the same EditButtonTappedCommand as tapping the empty row, so both paths
			// go through one handler.
			modifyButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.EditButtonTappedCommand", source: this));
			modifyButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
			addedGrid.Children.Add(modifyButton);

			root.Children.Add(addedGrid);

			var separator = new BoxView
			{
				Margin = new Thickness(0, 10, 0, 0),
				VerticalOptions = LayoutOptions.End,
				HorizontalOptions = LayoutOptions.Fill
			};
			separator.SetDynamicResource(VisualElement.StyleProperty, "Separator");
			// The separator sits in the second Auto row, below whichever mode grid is visible.
			Grid.SetRow(separator, 1);
			root.Children.Add(separator);

			return root;
		});
	}

	/// <summary>
	/// Builds a fresh binding and converter on every call, with the mode as the converter
	/// parameter, so the three grids never share binding instances.
	/// </summary>
	private static Binding CreateUIModeBinding(PassengerAppEnumValues.SharedPaymentPhoneInputUIMode mode)
	{
		return new Binding("UIMode", converter: new ObjectEqualityToTrueConverter(), converterParameter: mode);
	}
}
