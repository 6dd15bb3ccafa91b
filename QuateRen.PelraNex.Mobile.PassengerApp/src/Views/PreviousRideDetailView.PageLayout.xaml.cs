/*
 * Builds the ride detail page in code: a scrolling column of labels and buttons bound by property
 * name to PreviousRideDetailViewModel, with a busy indicator layered over it in one grid cell.
 * Appearing sets IsBusy; disappearing calls Unsubscribe.
 */
using System;
using Microsoft.Maui.Controls;
using QuateRen.PelraNex.Mobile.Common.Converters;
using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class PreviousRideDetailView : ViewBase
{
    protected override void OnAppearing()
    {
        base.OnAppearing();
        if (BindingContext is PreviousRideDetailViewModel viewModel)
        {
            viewModel.IsBusy = true;
        }
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        (BindingContext as PreviousRideDetailViewModel)?.Unsubscribe();
    }

    private PreviousRideDetailViewModel ViewModel
    {
        get
        {
            // Unlike the checks in the lifecycle methods, this cast throws if BindingContext holds
            // another type.
            return (PreviousRideDetailViewModel)base.BindingContext;
        }
    }

    private void InitializeComponent()
    {
        var busyIndicator = new ActivityIndicator
        {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center
        };
        busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(PreviousRideDetailViewModel.IsBusy));

        var backButton = new Button { Text = "Back", HorizontalOptions = LayoutOptions.Start };
        backButton.SetBinding(Button.CommandProperty, nameof(PreviousRideDetailViewModel.OnBackButtonPressedCommand));

        var rideSerialNumberLabel = CreateLabel(nameof(PreviousRideDetailViewModel.RideSerialNumber));
        rideSerialNumberLabel.FontAttributes = FontAttributes.Bold;

        var fromAddressLabel = CreateLabel(nameof(PreviousRideDetailViewModel.FromAddressString));
        var fromArrivalDateLabel = CreateLabel(nameof(PreviousRideDetailViewModel.FromAddressArrivalDate), "{0:g}");
        var toAddressLabel = CreateLabel(nameof(PreviousRideDetailViewModel.ToAddressString));
        var toArrivalDateLabel = CreateLabel(nameof(PreviousRideDetailViewModel.ToAddressArrivalDate), "{0:g}");

        var travelTimeLabel = CreateLabel(nameof(PreviousRideDetailViewModel.TravelTimeInMinutesString));
        var travelDistanceLabel = CreateLabel(nameof(PreviousRideDetailViewModel.TravelDistanceInKilometersString));
        var fullFareLabel = CreateLabel(nameof(PreviousRideDetailViewModel.FullFare));

        var voucherLabel = CreateLabel(nameof(PreviousRideDetailViewModel.UsedVoucherValue));
        var voucherLayout = new HorizontalStackLayout
        {
            Spacing = 6,
            Children = { new Label { Text = "Voucher:" }, voucherLabel }
        };
        // Visibility by converters: a DataTrigger on a null value does not fire while the value stays null.
        voucherLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(PreviousRideDetailViewModel.UsedVoucherValue), converter: new NullToFalseConverter()));

        var rideFeeSharedLabel = new Label { Text = "The ride fee is shared" };
        rideFeeSharedLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(PreviousRideDetailViewModel.IsRideFeeShared));

        var driverImage = new Image { HeightRequest = 64, WidthRequest = 64, Aspect = Aspect.AspectFill };
        driverImage.SetBinding(Image.SourceProperty, nameof(PreviousRideDetailViewModel.DriverImageSource));
        var driverFirstNameLabel = CreateLabel(nameof(PreviousRideDetailViewModel.DriverFirstName));
        var driverPlateNumberLabel = CreateLabel(nameof(PreviousRideDetailViewModel.DriverPlateNumber));
        var driverCarTypeLabel = CreateLabel(nameof(PreviousRideDetailViewModel.DriverCarType));
        var driverLayout = new HorizontalStackLayout
        {
            Spacing = 10,
            Children =
            {
                driverImage,
                new VerticalStackLayout { Children = { driverFirstNameLabel, driverPlateNumberLabel, driverCarTypeLabel } }
            }
        };

        var invoicesButton = new Button { Text = "Invoices" };

        var editInvoiceDetailsButton = new Button { Text = "Edit invoice details" };
        editInvoiceDetailsButton.SetBinding(VisualElement.IsVisibleProperty, nameof(PreviousRideDetailViewModel.IsEditInvoiceDetailsVisible));
        editInvoiceDetailsButton.SetBinding(Button.CommandProperty, nameof(PreviousRideDetailViewModel.EditInvoiceDetailsCommand));

        var modifyFareButton = new Button { Text = "Modify fare" };
        modifyFareButton.SetBinding(Button.CommandProperty, nameof(PreviousRideDetailViewModel.ModifyFareCommand));

        var openLostLuggageCaseButton = new Button { Text = "Report lost luggage" };
        openLostLuggageCaseButton.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(PreviousRideDetailViewModel.OpenedLostLuggageCaseId), converter: new NullToTrueConverter()));
        openLostLuggageCaseButton.SetBinding(Button.CommandProperty, nameof(PreviousRideDetailViewModel.OpenLostLuggageCaseCommand));

        var sharePaymentButton = new Button { Text = "Share payment" };
        sharePaymentButton.SetBinding(Button.CommandProperty, nameof(PreviousRideDetailViewModel.SharePaymentCommand));
        sharePaymentButton.SetBinding(VisualElement.IsVisibleProperty, nameof(PreviousRideDetailViewModel.IsRideFeeShareVisible));

        var lostLuggageChatButton = new Button { Text = "Lost luggage chat" };
        lostLuggageChatButton.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(PreviousRideDetailViewModel.OpenedLostLuggageCaseId), converter: new NullToFalseConverter()));
        lostLuggageChatButton.SetBinding(Button.CommandProperty, nameof(PreviousRideDetailViewModel.OpenActiveLostLuggageCaseChatCommand));

        var closeButton = new Button { Text = "Close" };
        closeButton.SetBinding(Button.CommandProperty, nameof(PreviousRideDetailViewModel.OnBackButtonPressedCommand));

        var contentLayout = new VerticalStackLayout
        {
            Padding = new Thickness(16),
            Spacing = 8,
            Children =
            {
                backButton,
                rideSerialNumberLabel,
                fromAddressLabel,
                fromArrivalDateLabel,
                toAddressLabel,
                toArrivalDateLabel,
                travelTimeLabel,
                travelDistanceLabel,
                fullFareLabel,
                voucherLayout,
                rideFeeSharedLabel,
                driverLayout,
                invoicesButton,
                editInvoiceDetailsButton,
                modifyFareButton,
                openLostLuggageCaseButton,
                sharePaymentButton,
                lostLuggageChatButton,
                closeButton
            }
        };

        var root = new Grid();
        root.Children.Add(new ScrollView { Content = contentLayout });
        root.Children.Add(busyIndicator);
        Content = root;
    }

    private static Label CreateLabel(string path, string? stringFormat = null)
    {
        var label = new Label();
        // A null format shows the value as is; "{0:g}" gives a short date and time.
        label.SetBinding(Label.TextProperty, new Binding(path, stringFormat: stringFormat));
        return label;
    }
}
