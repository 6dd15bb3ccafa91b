/*
 * Builds the preorder editor page in code: a header, a scrolling form bound to the view model's
 * Preorder (route, date and time, payment mode, abilities, note) and a save button. The page is
 * disabled while IsBusy is true. Translate supplies localized text bindings and FindResource
 * supplies styles.
 */
using QuateRen.PelraNex.Mobile.Common.Converters;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions;
using QuateRen.PelraNex.Mobile.Common.UserControls;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;
public partial class PreorderEditorView : Common.Views.ViewBase
{
    public PreorderEditorView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Builds the page in code; the tap BoxViews are added after their entries in the same cells,
    /// so they sit on top and open the address selector instead of letting the text be typed.
    /// </summary>
    private void InitializeComponent()
    {
        SetBinding(IsEnabledProperty, new Binding("IsBusy") { Converter = new InverseBoolConverter() });
        SetValue(OverrideBackButtonPressProperty, true);
        this.SetBinding(BackButtonPressedCommandProperty, "OnBackButtonPressedCommand");
        Title = "PreorderEditorView";

        var rootGrid = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Star),
                new RowDefinition(GridLength.Auto)
            }
        };

        var header = new Header();
        header.SetBinding(Header.TitleProperty, Translate("BirdieV2_PreorderEditorView_Title"));
        header.SetBinding(Header.BackButtonCommandProperty, "OnBackButtonPressedCommand");
        rootGrid.Children.Add(header);

        var scrollView = new ScrollView();
        Grid.SetRow(scrollView, 1);
        var contentStack = new VerticalStackLayout { Spacing = 15d };

        var routeGrid = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto)
            },
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Star)
            },
            ColumnSpacing = 10d,
            RowSpacing = 5d
        };

        var fromLabel = new Label { Style = (Style)FindResource("SmallGray") };
        Grid.SetColumn(fromLabel, 1);
        fromLabel.SetBinding(Label.TextProperty, Translate("BirdieV2_RoutePlanner_From"));
        routeGrid.Children.Add(fromLabel);

        var fromEntry = new CustomEntry();
        Grid.SetRow(fromEntry, 1);
        Grid.SetColumn(fromEntry, 1);
        fromEntry.SetBinding(Entry.TextProperty, "Preorder.FromAddressString");
        routeGrid.Children.Add(fromEntry);

        var fromTapArea = new BoxView
        {
            Color = Colors.Transparent,
            BackgroundColor = Colors.Transparent,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill
        };
        Grid.SetRow(fromTapArea, 1);
        Grid.SetColumn(fromTapArea, 1);
        var fromTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
        fromTap.SetBinding(TapGestureRecognizer.CommandProperty, "OpenAddressSelectorFromAddressComand");
        fromTapArea.GestureRecognizers.Add(fromTap);
        routeGrid.Children.Add(fromTapArea);

        var toLabel = new Label { Style = (Style)FindResource("SmallGray") };
        Grid.SetColumn(toLabel, 1);
        Grid.SetRow(toLabel, 2);
        toLabel.SetBinding(Label.TextProperty, Translate("BirdieV2_RoutePlanner_To"));
        routeGrid.Children.Add(toLabel);

        var toEntry = new CustomEntry();
        Grid.SetRow(toEntry, 3);
        Grid.SetColumn(toEntry, 1);
        toEntry.SetBinding(Entry.TextProperty, "Preorder.ToAddressString");
        routeGrid.Children.Add(toEntry);

        var toTapArea = new BoxView
        {
            Color = Colors.Transparent,
            BackgroundColor = Colors.Transparent,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill
        };
        Grid.SetRow(toTapArea, 3);
        Grid.SetColumn(toTapArea, 1);
        var toTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
        toTap.SetBinding(TapGestureRecognizer.CommandProperty, "OpenAddressSelectorToAddressComand");
        toTapArea.GestureRecognizers.Add(toTap);
        routeGrid.Children.Add(toTapArea);

        var routeImage = new Image
        {
            Source = ImageSource.FromFile("routeplanner.png"),
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center
        };
        Grid.SetRow(routeImage, 1);
        Grid.SetColumn(routeImage, 0);
        Grid.SetRowSpan(routeImage, 3);
        routeGrid.Children.Add(routeImage);

        contentStack.Children.Add(routeGrid);

        var timeGrid = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto)
            },
            RowSpacing = 15d,
            ColumnDefinitions =
            {
                new ColumnDefinition(new GridLength(70d, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(30d, GridUnitType.Star))
            }
        };

        var whenLabel = new Label { Style = (Style)FindResource("SmallGray") };
        Grid.SetColumnSpan(whenLabel, 2);
        whenLabel.SetBinding(Label.TextProperty, Translate("BirdieV2_PreorderEditorView_When"));
        timeGrid.Children.Add(whenLabel);

        var datePicker = new DatePicker();
        datePicker.SetBinding(DatePicker.DateProperty, "Preorder.PreorderTime");
        datePicker.SetBinding(DatePicker.MinimumDateProperty, "MinimumPreorderTime");
        datePicker.SetBinding(DatePicker.MaximumDateProperty, "MaximumPreorderTime");
        Grid.SetRow(datePicker, 1);
        Grid.SetColumn(datePicker, 0);
        timeGrid.Children.Add(datePicker);

        var timePicker = new TimePicker();
        timePicker.SetBinding(TimePicker.TimeProperty, "Preorder.PreorderTimeSpan");
        Grid.SetRow(timePicker, 1);
        Grid.SetColumn(timePicker, 1);
        timeGrid.Children.Add(timePicker);

        contentStack.Children.Add(timeGrid);

        var paymentModeLabel = new Label { Style = (Style)FindResource("SmallGray") };
        paymentModeLabel.SetBinding(Label.TextProperty, Translate("BirdieV2_PreorderEditorView_PaymentMode"));
        contentStack.Children.Add(paymentModeLabel);

        var paymentModeBorder = new Border { Style = (Style)FindResource("SelectedPaymentMode") };
        var paymentModeTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
        paymentModeTap.SetBinding(TapGestureRecognizer.CommandProperty, "OpenPaymentModeSelectorComand");
        paymentModeBorder.GestureRecognizers.Add(paymentModeTap);

        var paymentModeOuterGrid = new Grid
        {
            RowDefinitions = { new RowDefinition(GridLength.Auto) }
        };

        var paymentModeGrid = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Star)
            },
            ColumnSpacing = 10d,
            Padding = new Thickness(10d, 5d)
        };
        Grid.SetRow(paymentModeGrid, 0);

        var paymentModeImage = new Image
        {
            WidthRequest = 40d,
            HeightRequest = 40d,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center
        };
        paymentModeImage.SetBinding(Image.SourceProperty, new Binding("Preorder.SelectedPaymentModeItem.PaymentMode")
        {
            Converter = new PaymentModeTypeToImageSourceConverter()
        });
        Grid.SetColumn(paymentModeImage, 0);
        paymentModeGrid.Children.Add(paymentModeImage);

        var paymentModeTextStack = new VerticalStackLayout { VerticalOptions = LayoutOptions.Center };
        Grid.SetColumn(paymentModeTextStack, 1);

        var paymentModeHeaderLabel = new Label();
        paymentModeHeaderLabel.SetBinding(Label.TextProperty, "Preorder.SelectedPaymentModeItem.HeaderString");
        paymentModeTextStack.Children.Add(paymentModeHeaderLabel);

        var cardNumberLabel = new Label { Style = (Style)FindResource("SmallGray") };
        cardNumberLabel.SetBinding(Label.TextProperty, "Preorder.SelectedPaymentModeItem.CardNumber");
        cardNumberLabel.SetBinding(IsVisibleProperty, new Binding("Preorder.SelectedPaymentModeItem.PaymentMode")
        {
            Converter = new ObjectEqualityToTrueConverter(),
            ConverterParameter = default(CommonMobileEnumValues.PaymentModeType)
        });
        paymentModeTextStack.Children.Add(cardNumberLabel);

        paymentModeGrid.Children.Add(paymentModeTextStack);
        paymentModeOuterGrid.Children.Add(paymentModeGrid);
        paymentModeBorder.Content = paymentModeOuterGrid;
        contentStack.Children.Add(paymentModeBorder);

        var abilityLabel = new Label { Style = (Style)FindResource("SmallGray") };
        abilityLabel.SetBinding(Label.TextProperty, Translate("BirdieV2_PreorderEditorView_Ability"));
        contentStack.Children.Add(abilityLabel);

        var abilitiesLayout = new VerticalStackLayout();
        abilitiesLayout.SetBinding(BindableLayout.ItemsSourceProperty, "Abilities");
        BindableLayout.SetItemTemplate(abilitiesLayout, LoadDataTemplate());
        contentStack.Children.Add(abilitiesLayout);

        var noteLabel = new Label { Style = (Style)FindResource("SmallGray") };
        noteLabel.SetBinding(Label.TextProperty, Translate("BirdieV2_PreorderEditorView_NoteToDriver"));
        contentStack.Children.Add(noteLabel);

        var noteEntry = new CustomEntry();
        noteEntry.SetBinding(Entry.TextProperty, "Preorder.NoteToDriver");
        noteEntry.SetBinding(Entry.PlaceholderProperty, Translate("BirdieV2_PreorderEditorView_NoteToDriver_Placeholder"));
        noteEntry.IsTextPredictionEnabled = true;
        noteEntry.Keyboard = Keyboard.Chat;
        noteEntry.IsSpellCheckEnabled = true;
        noteEntry.ClearButtonVisibility = ClearButtonVisibility.WhileEditing;
        contentStack.Children.Add(noteEntry);

        scrollView.Content = contentStack;
        rootGrid.Children.Add(scrollView);

        var saveButton = new Button();
        saveButton.SetBinding(Button.TextProperty, Translate("BirdieV2_PreorderEditorView_Save"));
        Grid.SetRow(saveButton, 2);
        saveButton.SetBinding(Button.CommandProperty, "SavePreorderCommand");
        rootGrid.Children.Add(saveButton);

        Content = rootGrid;
    }

    private static BindingBase Translate(string translationKey)
    {
        var extension = new TranslateMarkupExtension { TranslationKey = translationKey };
        return ((IMarkupExtension<BindingBase>)extension).ProvideValue(null);
    }

    /// <summary>
    /// Only application resources are searched, not the page's. A value that is not a Style would
    /// make the callers' (Style) cast throw.
    /// </summary>
    private static object FindResource(string key)
    {
        object value = null;
        // Returns null when the key or application is missing.
        Application.Current?.Resources.TryGetValue(key, out value);
        return value;
    }
}
