/*
 * Builds, in code, the card shown for a ride share still awaiting payment. The card is a root grid
 * holding a content grid and a separator line below it. Each label takes its text either from a
 * binding to a property of the inherited binding context or from a localized caption returned by
 * Translate. Styles are looked up by key through FindResource, which checks this view's resources
 * first and then the application's.
 */
using QuateRen.PelraNex.Mobile.Common.Converters;
using QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions;
using QuateRen.PelraNex.Mobile.Common.Views;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views
{
    public partial class PendingPaymentsView : ViewBase
    {
        /// <summary>
        /// Each call returns a new, unshared element tree, so its bindings resolve against whatever
        /// binding context the caller gives it.
        /// </summary>
        private View CreateAwaitedRideShareView()
        {
            var rootGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto)
                },
                Margin = new Thickness(0, 5, 0, 0)
            };

            // There are eight auto-sized rows, one for each item placed below in rows 0 to 7, so
            // adding an item means adding a RowDefinition and shifting the later row indexes.
            var contentGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto)
                },
                RowSpacing = 5,
                Padding = new Thickness(10, 5)
            };

            var shareFareLabel = new Label { Style = (Style)FindResource("StrongBlack") };
            shareFareLabel.SetBinding(Label.TextProperty, Translate("PendingPayments_ShareFare"));
            // Grid.SetRow is not called here, so this caption uses the default row 0.
            contentGrid.Children.Add(shareFareLabel);

            var shareRequestedLabel = new Label { Style = (Style)FindResource("SmallGray") };
            shareRequestedLabel.SetBinding(Label.TextProperty, Translate("PendingPayments_ShareRequested"));
            Grid.SetRow(shareRequestedLabel, 1);
            contentGrid.Children.Add(shareRequestedLabel);

            var partnersLayout = new HorizontalStackLayout { Spacing = 5 };
            Grid.SetRow(partnersLayout, 2);
            // "Partners" resolves against the binding context inherited by this card, and the
            // template below renders one element per item in that collection.
            partnersLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Partners"));
            BindableLayout.SetItemTemplate(partnersLayout, new DataTemplate(new cr.cs().LoadDataTemplate));
            contentGrid.Children.Add(partnersLayout);

            var fromAddressGrid = CreateAddressRow("fromaddress_dot.png", "FromAddress");
            Grid.SetRow(fromAddressGrid, 3);
            contentGrid.Children.Add(fromAddressGrid);

            var toAddressGrid = CreateAddressRow("toaddress_dot.png", "ToAddress");
            Grid.SetRow(toAddressGrid, 4);
            contentGrid.Children.Add(toAddressGrid);

            var arrivalTimeLabel = new Label { Style = (Style)FindResource("SmallGray") };
            // This uses the same converter as the initiation time below, so both dates are
            // formatted the same way.
            arrivalTimeLabel.SetBinding(Label.TextProperty, new Binding("FromAddressArrivalTime", converter: new DateTimeToStringConverter()));
            Grid.SetRow(arrivalTimeLabel, 5);
            contentGrid.Children.Add(arrivalTimeLabel);

            var initiationLayout = new HorizontalStackLayout { Spacing = 5 };
            Grid.SetRow(initiationLayout, 6);
            var initiationCaptionLabel = new Label { Style = (Style)FindResource("SmallGray") };
            initiationCaptionLabel.SetBinding(Label.TextProperty, Translate("PendingPayments_InitiationTime"));
            initiationLayout.Children.Add(initiationCaptionLabel);
            var initiationTimeLabel = new Label { Style = (Style)FindResource("SmallGray") };
            initiationTimeLabel.SetBinding(Label.TextProperty, new Binding("InitiationTimeUtc", converter: new DateTimeToStringConverter()));
            initiationLayout.Children.Add(initiationTimeLabel);
            contentGrid.Children.Add(initiationLayout);

            var fareLayout = new HorizontalStackLayout { Spacing = 5 };
            Grid.SetRow(fareLayout, 7);
            var fareLabel = new Label { Style = (Style)FindResource("BigBlack") };
            // The amount and the currency label sit side by side in one stack spaced by 5, which
            // keeps them on a single line.
            fareLabel.SetBinding(Label.TextProperty, new Binding("TotalRideFare"));
            fareLayout.Children.Add(fareLabel);
            var currencyLabel = new Label { Style = (Style)FindResource("BigBlack") };
            currencyLabel.SetBinding(Label.TextProperty, new Binding("Currency"));
            fareLayout.Children.Add(currencyLabel);
            contentGrid.Children.Add(fareLayout);

            rootGrid.Children.Add(contentGrid);

            var separator = new BoxView
            {
                Style = (Style)FindResource("Separator"),
                Margin = new Thickness(0, 10, 0, 0),
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Fill
            };
            // Row 1 of the root grid places the line under the content. The End alignment and the
            // 10-unit top margin keep it at the bottom edge with space above it.
            Grid.SetRow(separator, 1);
            rootGrid.Children.Add(separator);

            return rootGrid;
        }

        private object FindResource(string key)
        {
            // Entries on this view take precedence over application-wide entries that use the same
            // key.
            if (Resources.TryGetValue(key, out var value))
                return value;
            // If Application.Current is null, or neither dictionary has the key, value stays null.
            // The (Style) casts at the call sites then give a null style rather than throwing.
            Application.Current?.Resources.TryGetValue(key, out value);
            return value;
        }
    }
}
