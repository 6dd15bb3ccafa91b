/*
 * Builds the finances page entirely in code: a header, a card for the default payment mode, and a
 * templated list of payment modes with add-card and company-code buttons. Texts come from
 * translation keys and looks from static resources, both resolved through one shared name scope.
 */
#nullable disable
using System.Linq;
using QuateRen.PelraNex.Mobile.Common.Converters;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions;
using QuateRen.PelraNex.Mobile.Common.UserControls;
using QuateRen.PelraNex.Mobile.Common.Views;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class FinancesView : ViewBase
{
	public FinancesView()
	{
		// Builds the whole control tree, and its bindings resolve against whatever BindingContext
		// the page receives.
		InitializeComponent();
	}

	/// <summary>
	/// Builds the finances page in code; the whole page is disabled while IsBusy is true, and the
	/// back button is routed to OnBackButtonPressedCommand.
	/// </summary>
	private void InitializeComponent()
	{
		var paymentModesListView = new VerticalStackLayout();

		var nameScope = NameScope.GetNameScope(this) as NameScope ?? new NameScope();
		NameScope.SetNameScope(this, nameScope);
		((INameScope)nameScope).RegisterName("this", this);
		if (StyleId == null) StyleId = "this";
		((INameScope)nameScope).RegisterName("PaymentModesListView", paymentModesListView);
		if (paymentModesListView.StyleId == null) paymentModesListView.StyleId = "PaymentModesListView";

		XamlServiceProvider CreateServiceProvider(object targetProperty, object[] targetAndParents)
		{
			var valueTargetProvider = new SimpleValueTargetProvider(targetAndParents, targetProperty, Enumerable.Repeat<INameScope>(nameScope, targetAndParents.Length + 1).ToArray(), false);
			var serviceProvider = new XamlServiceProvider();
			serviceProvider.Add(typeof(IProvideValueTarget), valueTargetProvider);
			serviceProvider.Add(typeof(IReferenceProvider), valueTargetProvider);
			return serviceProvider;
		}

		BindingBase Translate(string key, BindableProperty property, params object[] targetAndParents)
		{
			var translate = new TranslateMarkupExtension { TranslationKey = key };
			return ((IMarkupExtension<BindingBase>)translate).ProvideValue(CreateServiceProvider(property, targetAndParents));
		}

		object StaticResource(string key, params object[] targetAndParents)
		{
			var staticResource = new StaticResourceExtension { Key = key };
			return ((IMarkupExtension)staticResource).ProvideValue(CreateServiceProvider(VisualElement.StyleProperty, targetAndParents));
		}

		SetBinding(VisualElement.IsEnabledProperty, new Binding("IsBusy", converter: new InverseBoolConverter()));
		SetValue(ViewBase.OverrideBackButtonPressProperty, true);
		SetBinding(ViewBase.BackButtonPressedCommandProperty, new Binding("OnBackButtonPressedCommand"));
		Title = "FinancesView";

		var mainGrid = new Grid
		{
			RowDefinitions =
			{
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Star)
			}
		};

		var header = new Header();
		header.SetBinding(Header.TitleProperty, Translate("BirdieV2_FinancesView_Title", Header.TitleProperty, header, mainGrid, this));
		header.SetBinding(Header.BackButtonCommandProperty, new Binding("OnBackButtonPressedCommand"));
		mainGrid.Children.Add(header);

		var scrollView = new ScrollView();
		Grid.SetRow(scrollView, 1);

		var contentGrid = new Grid
		{
			RowDefinitions =
			{
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto)
			},
			RowSpacing = 10
		};

		var defaultCardLabel = new Label();
		defaultCardLabel.SetBinding(Label.TextProperty, Translate("FinancesView_DefaultCard", Label.TextProperty, defaultCardLabel, contentGrid, scrollView, mainGrid, this));
		defaultCardLabel.SetValue(VisualElement.StyleProperty, StaticResource("BigBlack", defaultCardLabel, contentGrid, scrollView, mainGrid, this));
		contentGrid.Children.Add(defaultCardLabel);

		var defaultCardBorder = new Border();
		defaultCardBorder.SetValue(VisualElement.StyleProperty, StaticResource("Container", defaultCardBorder, contentGrid, scrollView, mainGrid, this));
		defaultCardBorder.Margin = new Thickness(0, 20);
		Grid.SetRow(defaultCardBorder, 1);

		var defaultCardStack = new VerticalStackLayout
		{
			Spacing = 20,
			Margin = new Thickness(0, 15, 0, 15)
		};

		var defaultCardGrid = new Grid
		{
			ColumnDefinitions =
			{
				new ColumnDefinition(GridLength.Auto),
				new ColumnDefinition(GridLength.Star),
				new ColumnDefinition(GridLength.Auto)
			},
			ColumnSpacing = 10,
			Padding = new Thickness(10, 0)
		};

		var tapGestureRecognizer = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
		tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("SelectDefaultPaymentModeCommand"));
		defaultCardGrid.GestureRecognizers.Add(tapGestureRecognizer);

		var paymentModeImage = new Image();
		paymentModeImage.SetBinding(Image.SourceProperty, new Binding("DefaultPaymentMode.PaymentMode", converter: new PaymentModeTypeToImageSourceConverter()));
		Grid.SetColumn(paymentModeImage, 0);
		paymentModeImage.WidthRequest = 40;
		paymentModeImage.HeightRequest = 40;
		defaultCardGrid.Children.Add(paymentModeImage);

		var cardTextStack = new VerticalStackLayout { VerticalOptions = LayoutOptions.Center };
		Grid.SetColumn(cardTextStack, 1);

		var headerStringLabel = new Label();
		headerStringLabel.SetBinding(Label.TextProperty, new Binding("DefaultPaymentMode.HeaderString"));
		cardTextStack.Children.Add(headerStringLabel);

		var cardNumberLabel = new Label();
		cardNumberLabel.SetBinding(Label.TextProperty, new Binding("DefaultPaymentMode.CardNumber"));
		cardNumberLabel.SetValue(VisualElement.StyleProperty, StaticResource("SmallGray", cardNumberLabel, cardTextStack, defaultCardGrid, defaultCardStack, defaultCardBorder, contentGrid, scrollView, mainGrid, this));
		cardNumberLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("DefaultPaymentMode.PaymentMode", converter: new ObjectEqualityToTrueConverter(), converterParameter: CommonMobileEnumValues.PaymentModeType.Card));
		cardTextStack.Children.Add(cardNumberLabel);
		defaultCardGrid.Children.Add(cardTextStack);

		var simplePayImage = new Image { Source = ImageSource.FromFile("simple_pay_logo") };
		Grid.SetColumn(simplePayImage, 2);
		simplePayImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("DefaultPaymentMode.PaymentMode", converter: new ObjectEqualityToTrueConverter(), converterParameter: CommonMobileEnumValues.PaymentModeType.Card));
		simplePayImage.HeightRequest = 20;
		defaultCardGrid.Children.Add(simplePayImage);

		defaultCardStack.Children.Add(defaultCardGrid);
		defaultCardBorder.Content = defaultCardStack;
		contentGrid.Children.Add(defaultCardBorder);

		var editCardLabel = new Label();
		editCardLabel.SetBinding(Label.TextProperty, Translate("FinancesView_EditCardNameAndBilling", Label.TextProperty, editCardLabel, contentGrid, scrollView, mainGrid, this));
		Grid.SetRow(editCardLabel, 2);
		editCardLabel.SetValue(VisualElement.StyleProperty, StaticResource("BigBlack", editCardLabel, contentGrid, scrollView, mainGrid, this));
		contentGrid.Children.Add(editCardLabel);

		var paymentModesBorder = new Border();
		paymentModesBorder.SetValue(VisualElement.StyleProperty, StaticResource("Container", paymentModesBorder, contentGrid, scrollView, mainGrid, this));
		paymentModesBorder.Margin = new Thickness(0, 20);
		Grid.SetRow(paymentModesBorder, 3);

		var paymentModesStack = new VerticalStackLayout();
		paymentModesStack.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("PaymentModes"));

		BindableLayout.SetItemTemplate(paymentModesStack, PaymentModeItemTemplate);
		paymentModesListView.Children.Add(paymentModesStack);

		var addNewCardButton = new Button();
		addNewCardButton.SetValue(VisualElement.StyleProperty, StaticResource("ContainerButton", addNewCardButton, paymentModesListView, paymentModesBorder, contentGrid, scrollView, mainGrid, this));
		addNewCardButton.SetBinding(Button.CommandProperty, new Binding("AddNewCardCommand"));
		addNewCardButton.SetBinding(Button.TextProperty, Translate("FinancesView_AddNewCard", Button.TextProperty, addNewCardButton, paymentModesListView, paymentModesBorder, contentGrid, scrollView, mainGrid, this));
		paymentModesListView.Children.Add(addNewCardButton);

		var addCompanyCodeButton = new Button();
		addCompanyCodeButton.SetValue(VisualElement.StyleProperty, StaticResource("ContainerButton", addCompanyCodeButton, paymentModesListView, paymentModesBorder, contentGrid, scrollView, mainGrid, this));
		addCompanyCodeButton.SetBinding(Button.CommandProperty, new Binding("AddNewB2BPaymentOptionCommand"));
		addCompanyCodeButton.SetBinding(Button.TextProperty, Translate("FinancesView_AddCompanyCode", Button.TextProperty, addCompanyCodeButton, paymentModesListView, paymentModesBorder, contentGrid, scrollView, mainGrid, this));
		paymentModesListView.Children.Add(addCompanyCodeButton);

		paymentModesBorder.Content = paymentModesListView;
		contentGrid.Children.Add(paymentModesBorder);
		scrollView.Content = contentGrid;
		mainGrid.Children.Add(scrollView);
		Content = mainGrid;
	}
}
