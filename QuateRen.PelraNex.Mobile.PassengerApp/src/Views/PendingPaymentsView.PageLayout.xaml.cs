/*
 * Builds the pending-payments page entirely in code: a header over a scrollable bordered list
 * whose items come from the view model's Rides collection. Six item templates are registered as
 * page resources and handed to a PendingPaymentDataTemplateSelector, which picks one template per
 * ride item. When Rides is empty, an empty-view template fills the list instead. The page is
 * disabled while IsBusy is true, and both the hardware back button and the header's back button
 * route to OnBackButtonPressedCommand.
 */
using QuateRen.PelraNex.Mobile.Common.Converters;
using QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions;
using QuateRen.PelraNex.Mobile.Common.UserControls;
using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;
public partial class PendingPaymentsView : ViewBase
{	
	public PendingPaymentsView()
	{
		InitializeComponent();
    }

    /// <summary>
    /// Each template is created before the selector so its properties can be set from them, and the
    /// selector is built before ridesLayout, which uses it as its item template selector.
    /// </summary>
    private void InitializeComponent()
    {
        INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
        NameScope.SetNameScope(this, nameScope);
        nameScope.RegisterName("this", this);
        if (StyleId == null)
        {
            StyleId = "this";
        }

        var resources = new ResourceDictionary();
        Resources = resources;

        var unpaidRideTemplate = new DataTemplate(CreateUnpaidRideView);
        resources.Add("UnpaidRideTemplate", unpaidRideTemplate);
        var rideShareInvitationTemplate = new DataTemplate(CreateRideShareInvitationView);
        resources.Add("RideShareInvitationTemplate", rideShareInvitationTemplate);
        var driverFareModificationTemplate = CreateDriverFareModificationTemplate();
        resources.Add("DriverFareModificationTemplate", driverFareModificationTemplate);
        var deletedRideFareModificationTemplate = CreateDeletedRideFareModificationTemplate();
        resources.Add("DeletedRideFareModificationTemplate", deletedRideFareModificationTemplate);
        var awaitedRideShareTemplate = new DataTemplate(CreateAwaitedRideShareView);
        resources.Add("AwaitedRideShareTemplate", awaitedRideShareTemplate);
        var awaitedFareModificationTemplate = new DataTemplate(CreateAwaitedFareModificationView);
        resources.Add("AwaitedFareModificationTemplate", awaitedFareModificationTemplate);

        var templateSelector = new PendingPaymentDataTemplateSelector
        {
            UnpaidRideTemplate = unpaidRideTemplate,
            AwaitedRideShareTemplate = awaitedRideShareTemplate,
            RideShareInvitationTemplate = rideShareInvitationTemplate,
            DriverFareModificationTemplate = driverFareModificationTemplate,
            DeletedRideFareModificationTemplate = deletedRideFareModificationTemplate,
            AwaitedFareModificationTemplate = awaitedFareModificationTemplate
        };
        resources.Add("pendingPaymentDataTemplateSelector", templateSelector);

        SetBinding(IsEnabledProperty, new Binding("IsBusy", converter: new InverseBoolConverter()));
        SetValue(OverrideBackButtonPressProperty, true);
        SetBinding(BackButtonPressedCommandProperty, new Binding("OnBackButtonPressedCommand"));
        Title = "PendingPaymentsView";

        var rootGrid = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Star)
            }
        };

        var header = new Header();
        var titleTranslation = new TranslateMarkupExtension { TranslationKey = "PendingPayments_Title" };
        header.SetBinding(Header.TitleProperty, ((IMarkupExtension<BindingBase>)titleTranslation).ProvideValue(null));
        header.SetBinding(Header.BackButtonCommandProperty, new Binding("OnBackButtonPressedCommand"));
        rootGrid.Children.Add(header);

        var scrollView = new ScrollView();
        Grid.SetRow(scrollView, 1);

        var contentGrid = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto)
            }
        };

        var border = new Border
        {
            Style = (Style)Application.Current.Resources["Container"],
            Margin = new Thickness(0, 20)
        };

        var ridesLayout = new VerticalStackLayout();
        ridesLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Rides"));
        BindableLayout.SetItemTemplateSelector(ridesLayout, templateSelector);
        BindableLayout.SetEmptyViewTemplate(ridesLayout, CreateNoPendingPaymentsTemplate());

        var borderContent = new VerticalStackLayout();
        borderContent.Children.Add(ridesLayout);
        border.Content = borderContent;
        contentGrid.Children.Add(border);
        scrollView.Content = contentGrid;
        rootGrid.Children.Add(scrollView);

        Content = rootGrid;
    }

    private View CreateUnpaidRideView()
    {
        // Builds the card for an unpaid ride: title, both addresses, the owed amount with its
        // currency, and a pay button.
        var layout = new VerticalStackLayout { Spacing = 5, Padding = new Thickness(10, 5) };
        layout.Children.Add(CreateTranslatedLabel("PendingPayments_UnpaidRide", "StrongBlack"));
        layout.Children.Add(CreateAddressRow("fromaddress_dot.png", "FromAddress"));
        layout.Children.Add(CreateAddressRow("toaddress_dot.png", "ToAddress"));
        var debitStack = new HorizontalStackLayout { Spacing = 5 };
        debitStack.Children.Add(CreateBoundLabel("Debit", "BigBlack"));
        debitStack.Children.Add(CreateBoundLabel("Currency", "BigBlack"));
        layout.Children.Add(debitStack);
        var payButton = new Button();
        payButton.SetBinding(Button.TextProperty, Translate("PendingPayments_Pay"));
        // Inside a template the BindingContext is the ride item, so the command is reached through
        // the page's own BindingContext, and "." passes the ride as the parameter.
        payButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.PayUnpaidRideCommand", source: this));
        payButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
        layout.Children.Add(payButton);
        return layout;
    }

    private View CreateAwaitedFareModificationView()
    {
        var layout = new VerticalStackLayout { Spacing = 5, Padding = new Thickness(10, 5) };
        layout.Children.Add(CreateTranslatedLabel("PendingPayments_AwaitedFareModification", "StrongBlack"));
        layout.Children.Add(CreateTranslatedLabel("PendingPayments_AwaitedFareModificationText", "SmallGray"));
        var stateStack = new HorizontalStackLayout { Spacing = 5 };
        stateStack.Children.Add(CreateTranslatedLabel("PendingPayments_State", "SmallGray"));
        // Adds one label per state, each with its IsVisible bound to FareModificationState through
        // ObjectEqualityToTrueConverter, using that label's own state as the converter parameter.
        foreach (var (state, key) in new[] { (AwaitedFareModificationState.Awaiting, "PendingPayments_Pending"), (AwaitedFareModificationState.Accepted, "PendingPayments_Accepted"), (AwaitedFareModificationState.Refused, "PendingPayments_Refused") })
        {
            var stateLabel = CreateTranslatedLabel(key, "SmallGray");
            stateLabel.SetBinding(IsVisibleProperty, new Binding("FareModificationState", converter: new ObjectEqualityToTrueConverter(), converterParameter: state));
            stateStack.Children.Add(stateLabel);
        }
        layout.Children.Add(stateStack);
        layout.Children.Add(CreateAddressRow("fromaddress_dot.png", "FromAddress"));
        layout.Children.Add(CreateAddressRow("toaddress_dot.png", "ToAddress"));
        var fareStack = new HorizontalStackLayout { Spacing = 5 };
        fareStack.Children.Add(CreateTranslatedLabel("PendingPayments_NewFare", "BigBlack"));
        fareStack.Children.Add(CreateBoundLabel("NewFare", "BigBlack"));
        fareStack.Children.Add(CreateBoundLabel("Currency", "BigBlack"));
        layout.Children.Add(fareStack);
        return layout;
    }
}
