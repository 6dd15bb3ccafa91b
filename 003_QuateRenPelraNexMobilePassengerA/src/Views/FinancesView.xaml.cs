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
	/// <summary>
	/// Builds the finances page in code; the whole page is disabled while IsBusy is true, and the
	/// back button is routed to OnBackButtonPressedCommand.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.MemberNotNull("this")]
	[System.Diagnostics.CodeAnalysis.MemberNotNull("PaymentModesListView")]
	private void InitializeComponent()
	{
		var paymentModesListView = new VerticalStackLayout();

		var nameScope = NameScope.GetNameScope(this) as NameScope ?? new NameScope();
		NameScope.SetNameScope(this, nameScope);
		((INameScope)nameScope).RegisterName("this", this);
		if (StyleId == null) StyleId = "this";
		((INameScope)nameScope).RegisterName("PaymentModesListView", paymentModesListView);
		if (paymentModesListView.StyleId == null) paymentModesListView.StyleId = "PaymentModesListView";
		this.@this = this;
		PaymentModesListView = paymentModesListView;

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

		var paymentModeTemplate = new DataTemplate();
		var paymentModeTemplateLoader = new PaymentModeItemTemplate();
		paymentModeTemplateLoader._scope0 = nameScope;
		paymentModeTemplateLoader._scope1 = nameScope;
		paymentModeTemplateLoader._scope2 = nameScope;
		paymentModeTemplateLoader._scope3 = nameScope;
		paymentModeTemplateLoader._scope4 = nameScope;
		paymentModeTemplateLoader._scope5 = nameScope;
		paymentModeTemplateLoader._scope6 = nameScope;
		paymentModeTemplateLoader._scope7 = nameScope;
		paymentModeTemplateLoader._scope8 = nameScope;
		paymentModeTemplateLoader._scope9 = nameScope;
		paymentModeTemplateLoader._scope10 = nameScope;
		paymentModeTemplateLoader._scope11 = nameScope;
		paymentModeTemplateLoader._scope12 = nameScope;
		paymentModeTemplateLoader._scope13 = nameScope;
		paymentModeTemplateLoader._scope14 = nameScope;
		paymentModeTemplateLoader._scope15 = nameScope;
		paymentModeTemplateLoader._scope16 = nameScope;
		paymentModeTemplateLoader._scope17 = nameScope;
		paymentModeTemplateLoader._scope18 = nameScope;
		paymentModeTemplateLoader._scope19 = nameScope;
		paymentModeTemplateLoader._scope20 = nameScope;
		paymentModeTemplateLoader._scope21 = nameScope;
		paymentModeTemplateLoader._scope22 = nameScope;
		paymentModeTemplateLoader._scope23 = nameScope;
		paymentModeTemplateLoader._scope24 = nameScope;
		paymentModeTemplateLoader._scope25 = nameScope;
		paymentModeTemplateLoader._scope26 = nameScope;
		paymentModeTemplateLoader._scope27 = nameScope;
		paymentModeTemplateLoader._scope28 = nameScope;
		paymentModeTemplateLoader._scope29 = nameScope;
		paymentModeTemplateLoader._scope30 = nameScope;
		paymentModeTemplateLoader._scope31 = nameScope;
		paymentModeTemplateLoader._scope32 = nameScope;
		paymentModeTemplateLoader._scope33 = nameScope;
		paymentModeTemplateLoader._scope34 = nameScope;
		paymentModeTemplateLoader._scope35 = nameScope;
		paymentModeTemplateLoader._scope36 = nameScope;
		paymentModeTemplateLoader._scope37 = nameScope;
		paymentModeTemplateLoader._scope38 = nameScope;
		paymentModeTemplateLoader._scope39 = nameScope;
		paymentModeTemplateLoader._scope40 = nameScope;
		paymentModeTemplateLoader._scope41 = nameScope;
		paymentModeTemplateLoader._scope42 = nameScope;
		paymentModeTemplateLoader._scope43 = nameScope;
		paymentModeTemplateLoader._scope44 = nameScope;
		paymentModeTemplateLoader._scope45 = nameScope;
		paymentModeTemplateLoader._scope46 = nameScope;
		paymentModeTemplateLoader._scope47 = nameScope;
		paymentModeTemplateLoader._scope48 = nameScope;
		paymentModeTemplateLoader._scope49 = nameScope;
		paymentModeTemplateLoader._scope50 = nameScope;
		paymentModeTemplateLoader._scope51 = nameScope;
		paymentModeTemplateLoader._scope52 = nameScope;
		paymentModeTemplateLoader._scope53 = nameScope;
		paymentModeTemplateLoader._scope54 = nameScope;
		paymentModeTemplateLoader._scope55 = nameScope;
		paymentModeTemplateLoader._scope56 = nameScope;
		paymentModeTemplateLoader._scope57 = nameScope;
		paymentModeTemplateLoader._scope58 = nameScope;
		paymentModeTemplateLoader._scope59 = nameScope;
		paymentModeTemplateLoader._scope60 = nameScope;
		paymentModeTemplateLoader._scope61 = nameScope;
		paymentModeTemplateLoader._scope62 = nameScope;
		paymentModeTemplateLoader._scope63 = nameScope;
		paymentModeTemplateLoader._scope64 = nameScope;
		paymentModeTemplateLoader._scope65 = nameScope;
		paymentModeTemplateLoader._scope66 = nameScope;
		paymentModeTemplateLoader._scope67 = nameScope;
		paymentModeTemplateLoader._scope68 = nameScope;
		paymentModeTemplateLoader._scope69 = nameScope;
		paymentModeTemplateLoader._scope70 = nameScope;
		paymentModeTemplateLoader._scope71 = nameScope;
		paymentModeTemplateLoader._scope72 = nameScope;
		paymentModeTemplateLoader._scope73 = nameScope;
		paymentModeTemplateLoader._scope74 = nameScope;
		paymentModeTemplateLoader._scope75 = nameScope;
		paymentModeTemplateLoader._scope76 = nameScope;
		paymentModeTemplateLoader._scope77 = nameScope;
		paymentModeTemplateLoader._scope78 = nameScope;
		paymentModeTemplateLoader._scope79 = nameScope;
		paymentModeTemplateLoader._scope80 = nameScope;
		paymentModeTemplateLoader._scope81 = nameScope;
		paymentModeTemplateLoader._scope82 = nameScope;
		paymentModeTemplateLoader._scope83 = nameScope;
		paymentModeTemplateLoader._scope84 = nameScope;
		paymentModeTemplateLoader._scope85 = nameScope;
		paymentModeTemplateLoader._scope86 = nameScope;
		paymentModeTemplateLoader._scope87 = nameScope;
		paymentModeTemplateLoader._scope88 = nameScope;
		paymentModeTemplateLoader._scope89 = nameScope;
		paymentModeTemplateLoader._scope90 = nameScope;
		paymentModeTemplateLoader._scope91 = nameScope;
		paymentModeTemplateLoader._scope92 = nameScope;
		paymentModeTemplateLoader._scope93 = nameScope;
		paymentModeTemplateLoader._scope94 = nameScope;
		paymentModeTemplateLoader._scope95 = nameScope;
		paymentModeTemplateLoader._scope96 = nameScope;
		paymentModeTemplateLoader.parentValues = new object[]
		{
			paymentModeTemplate,
			paymentModesStack,
			paymentModesListView,
			paymentModesBorder,
			contentGrid,
			scrollView,
			mainGrid,
			this
		};
		paymentModeTemplateLoader.root = this;
		paymentModeTemplate.LoadTemplate = paymentModeTemplateLoader.LoadDataTemplate;
		BindableLayout.SetItemTemplate(paymentModesStack, paymentModeTemplate);
		paymentModesListView.Children.Add(paymentModesStack);

		var addNewCardButton = new Button();
		addNewCardButton.SetValue(VisualElement.StyleProperty, StaticResource("ContainerButton", addNewCardButton, paymentModesListView, paymentModesBorder, contentGrid, scrollView, mainGrid, this));
		addNewCardButton.SetBinding(Button.CommandProperty, new Binding("AddNewCardCommand"));
		addNewCardButton.SetBinding(Button.TextProperty, Translate("FinancesView_AddNewCard", Button.TextProperty, addNewCardButton, paymentModesListView, paymentModesBorder, contentGrid, scrollView, mainGrid, this));
		paymentModesListView.Children.Add(addNewCardButton);

		paymentModesBorder.Content = paymentModesListView;
		contentGrid.Children.Add(paymentModesBorder);
		scrollView.Content = contentGrid;
		mainGrid.Children.Add(scrollView);
		Content = mainGrid;
	}
}
