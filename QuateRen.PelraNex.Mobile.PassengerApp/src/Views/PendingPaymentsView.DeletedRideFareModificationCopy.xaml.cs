/*
 * Builds, in code, the item template for a deleted ride's fare modification in the
 * pending-payments view. Each time the template is inflated it creates fresh labels, binds them by
 * property path to the item set as its binding context, and stacks them vertically, with the
 * driver's names and the fare with its currency paired on horizontal rows.
 */
using QuateRen.PelraNex.Mobile.Common.Services;
using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PendingPaymentsView : ViewBase
    {
        /// <summary>
        /// Returns a template rather than a view, so each item gets its own layout from the lambda.
        /// </summary>
        private static DataTemplate CreateDeletedRideFareModificationTemplate()
        {
            return new DataTemplate(() =>
            {
                var fromAddressLabel = new Label();
                fromAddressLabel.SetBinding(Label.TextProperty, nameof(DeletedRideFareModification.FromAddress));

                var toAddressLabel = new Label();
                toAddressLabel.SetBinding(Label.TextProperty, nameof(DeletedRideFareModification.ToAddress));

                var arrivalTimeLabel = new Label();
                arrivalTimeLabel.SetBinding(Label.TextProperty, nameof(DeletedRideFareModification.FromAddressArrivalTime));

                var driverLastNameLabel = new Label();
                // A dotted path string is used instead of nameof because the binding walks through
                // the nested Driver object.
                driverLastNameLabel.SetBinding(Label.TextProperty, "Driver.LastName");

                var driverFirstNameLabel = new Label();
                driverFirstNameLabel.SetBinding(Label.TextProperty, "Driver.FirstName");

                var deletionTimeLabel = new Label();
                // No converter or StringFormat is set, so times and fares show their default
                // string form.
                deletionTimeLabel.SetBinding(Label.TextProperty, nameof(DeletedRideFareModification.DeletionTimeUtc));

                var newFareLabel = new Label();
                newFareLabel.SetBinding(Label.TextProperty, nameof(DeletedRideFareModification.NewFare));

                var currencyLabel = new Label();
                currencyLabel.SetBinding(Label.TextProperty, nameof(DeletedRideFareModification.Currency));

                var serialNumberLabel = new Label();
                serialNumberLabel.SetBinding(Label.TextProperty, nameof(DeletedRideFareModification.RideSerialNumber));

                // Spacing of 4 separates the names on one line, last name first.
                var driverLayout = new HorizontalStackLayout { Spacing = 4 };
                driverLayout.Children.Add(driverLastNameLabel);
                driverLayout.Children.Add(driverFirstNameLabel);

                // A fare of 12.5 with a currency of EUR reads as "12.5" then "EUR" side by side.
                var fareLayout = new HorizontalStackLayout { Spacing = 4 };
                fareLayout.Children.Add(newFareLabel);
                fareLayout.Children.Add(currencyLabel);

                // The order of the Add calls below sets the top-to-bottom order on screen.
                var layout = new VerticalStackLayout();
                layout.Children.Add(fromAddressLabel);
                layout.Children.Add(toAddressLabel);
                layout.Children.Add(arrivalTimeLabel);
                layout.Children.Add(driverLayout);
                layout.Children.Add(deletionTimeLabel);
                layout.Children.Add(fareLayout);
                layout.Children.Add(serialNumberLabel);
                return layout;
            });
        }
    }
}
