/*
 * Builds, in code, the list item template for a pending payment tied to a fare change on a deleted
 * ride. The template shows a title and description, from and to address rows, the arrival time,
 * the driver's name, the deletion time, and the new fare with its currency, followed by accept and
 * refuse buttons. Most bindings resolve against the list item. The button commands instead resolve
 * against this view's BindingContext, and each receives the item's RideSerialNumber as its
 * parameter. A separator line closes each item.
 */
using QuateRen.PelraNex.Mobile.Common.Converters;
using QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions;
using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class PendingPaymentsView : ViewBase
{
    /// <summary>
    /// The factory passed to DataTemplate runs each time an item's visual is created, so every item
    /// gets its own controls, converters and bindings instead of sharing one tree.
    /// </summary>
    private DataTemplate CreateDeletedRideFareModificationTemplate()
    {
        return new DataTemplate(() =>
        {
            // Row 0 holds the content grid and row 1 holds the separator, so the line always sits
            // below the content.
            var root = new Grid
            {
                RowDefinitions = new RowDefinitionCollection(
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto)),
                Margin = new Thickness(0, 5, 0, 0)
            };

            // There are nine auto rows, one per block, filled through Grid.SetRow indexes 0 to 8.
            // Adding a block needs another RowDefinition, or the new block ends up in the last row
            // and overlaps the buttons.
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

            // No Grid.SetRow call is made, so the title takes the default row 0.
            var titleLabel = new Label { Style = GetStyle("StrongBlack") };
            // The text comes from a localization key, not from item data.
            titleLabel.SetBinding(Label.TextProperty, Translate("PendingPayments_DeletedRideFareModification"));
            content.Children.Add(titleLabel);

            var descriptionLabel = new Label { Style = GetStyle("SmallGray") };
            descriptionLabel.SetBinding(Label.TextProperty, Translate("PendingPayments_DeletedRideFareModificationText"));
            Grid.SetRow(descriptionLabel, 1);
            content.Children.Add(descriptionLabel);

            var fromAddressGrid = CreateAddressRow("fromaddress_dot.png", "FromAddress");
            Grid.SetRow(fromAddressGrid, 2);
            content.Children.Add(fromAddressGrid);

            var toAddressGrid = CreateAddressRow("toaddress_dot.png", "ToAddress");
            Grid.SetRow(toAddressGrid, 3);
            content.Children.Add(toAddressGrid);

            var arrivalTimeLabel = new Label { Style = GetStyle("SmallGray") };
            // The arrival time is bound to the item's property and formatted through
            // DateTimeToStringConverter.
            arrivalTimeLabel.SetBinding(Label.TextProperty, "FromAddressArrivalTime", converter: new DateTimeToStringConverter());
            Grid.SetRow(arrivalTimeLabel, 4);
            content.Children.Add(arrivalTimeLabel);

            // The caption, last name and first name sit side by side 5 units apart, in that order.
            var driverStack = new HorizontalStackLayout { Spacing = 5 };
            Grid.SetRow(driverStack, 5);
            var driverCaptionLabel = new Label { Style = GetStyle("SmallGray") };
            driverCaptionLabel.SetBinding(Label.TextProperty, Translate("PendingPayments_DriverName"));
            driverStack.Children.Add(driverCaptionLabel);
            var driverLastNameLabel = new Label { Style = GetStyle("SmallGray") };
            driverLastNameLabel.SetBinding(Label.TextProperty, "Driver.LastName");
            driverStack.Children.Add(driverLastNameLabel);
            var driverFirstNameLabel = new Label { Style = GetStyle("SmallGray") };
            driverFirstNameLabel.SetBinding(Label.TextProperty, "Driver.FirstName");
            driverStack.Children.Add(driverFirstNameLabel);
            content.Children.Add(driverStack);

            var deletionStack = new HorizontalStackLayout { Spacing = 5 };
            Grid.SetRow(deletionStack, 6);
            var deletionCaptionLabel = new Label { Style = GetStyle("SmallGray") };
            deletionCaptionLabel.SetBinding(Label.TextProperty, Translate("PendingPayments_DeletionTime"));
            deletionStack.Children.Add(deletionCaptionLabel);
            var deletionTimeLabel = new Label { Style = GetStyle("SmallGray") };
            // DeletionTimeUtc goes through the same converter type as the arrival time, each label
            // using its own instance.
            deletionTimeLabel.SetBinding(Label.TextProperty, "DeletionTimeUtc", converter: new DateTimeToStringConverter());
            deletionStack.Children.Add(deletionTimeLabel);
            content.Children.Add(deletionStack);

            var fareStack = new HorizontalStackLayout { Spacing = 5 };
            Grid.SetRow(fareStack, 7);
            var newFareLabel = new Label { Style = GetStyle("BigBlack") };
            // NewFare has no converter, so the label shows the value's default string form, with
            // the currency in a separate label after it.
            newFareLabel.SetBinding(Label.TextProperty, "NewFare");
            fareStack.Children.Add(newFareLabel);
            var currencyLabel = new Label { Style = GetStyle("BigBlack") };
            currencyLabel.SetBinding(Label.TextProperty, "Currency");
            fareStack.Children.Add(currencyLabel);
            content.Children.Add(fareStack);

            // Two star columns give each button half of the width.
            var buttonGrid = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection(
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star))
            };
            Grid.SetRow(buttonGrid, 8);

            var acceptButton = new Button();
            acceptButton.SetBinding(Button.TextProperty, Translate("PendingPayments_Accept"));
            // Setting source: this makes the path resolve on the view, so the command comes from
            // the page's view model, while CommandParameter still binds to the item.
            acceptButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.AcceptRideComplaintCommand", source: this));
            acceptButton.SetBinding(Button.CommandParameterProperty, "RideSerialNumber");
            buttonGrid.Children.Add(acceptButton);

            var refuseButton = new Button { Style = GetStyle("Destructive") };
            refuseButton.SetBinding(Button.TextProperty, Translate("PendingPayments_Refuse"));
            refuseButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.RefuseRideComplaintCommand", source: this));
            refuseButton.SetBinding(Button.CommandParameterProperty, "RideSerialNumber");
            // The accept button has no column set, so it stays in column 0 and refuse takes column
            // 1.
            Grid.SetColumn(refuseButton, 1);
            buttonGrid.Children.Add(refuseButton);

            content.Children.Add(buttonGrid);
            root.Children.Add(content);

            // With a 10-unit top margin and End alignment, the separator spans the full width at
            // the bottom of root row 1.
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
        });
    }
}
