using QuateRen.PelraNex.Mobile.Common.Converters;
using QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions;
using QuateRen.PelraNex.Mobile.Common.UserControls;
using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;
public partial class PendingPaymentsView : ViewBase
{	
	public PendingPaymentsView()
	{
		// Sets resources before content, since the item layout and header bindings resolve against
		// them.
		InitializeComponent();
    }

    /// <summary>
    /// Builds in code what XAML would declare; the selector must get the same template instances
    /// registered as resources so both paths share them.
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

        var unpaidRideTemplate = new DataTemplate(LoadUnpaidRideTemplate);
        resources.Add("UnpaidRideTemplate", unpaidRideTemplate);
        var rideShareInvitationTemplate = new DataTemplate(LoadRideShareInvitationTemplate);
        resources.Add("RideShareInvitationTemplate", rideShareInvitationTemplate);
        var driverFareModificationTemplate = new DataTemplate(LoadDriverFareModificationTemplate);
        resources.Add("DriverFareModificationTemplate", driverFareModificationTemplate);
        var deletedRideFareModificationTemplate = new DataTemplate(LoadDeletedRideFareModificationTemplate);
        resources.Add("DeletedRideFareModificationTemplate", deletedRideFareModificationTemplate);
        var awaitedRideShareTemplate = new DataTemplate(LoadAwaitedRideShareTemplate);
        resources.Add("AwaitedRideShareTemplate", awaitedRideShareTemplate);
        var awaitedFareModificationTemplate = new DataTemplate(LoadAwaitedFareModificationTemplate);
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
        BindableLayout.SetEmptyViewTemplate(ridesLayout, new DataTemplate(LoadEmptyViewTemplate));

        var borderContent = new VerticalStackLayout();
        borderContent.Children.Add(ridesLayout);
        border.Content = borderContent;
        contentGrid.Children.Add(border);
        scrollView.Content = contentGrid;
        rootGrid.Children.Add(scrollView);

        Content = rootGrid;
    }
}
