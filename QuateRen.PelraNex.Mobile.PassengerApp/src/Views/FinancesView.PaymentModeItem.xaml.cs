/*
 * Builds, in code, the row template for one saved payment mode in the finances list. Each time the
 * template is used, BuildPaymentModeItem creates a new two-row grid: a content row with icon, text
 * and action buttons, and a separator row below it. Data bindings resolve against the payment mode
 * item, while command bindings go through this view's BindingContext, so the page's view model
 * receives edit and delete requests with the item as parameter. Styles come from FindStyle and
 * button captions from Translate.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using QuateRen.PelraNex.Mobile.Common.Converters;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions;
using QuateRen.PelraNex.Mobile.Common.Views;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

/// <summary>
/// Birdie V2: Document that funds for each booking
/// </summary>
public partial class FinancesView : ViewBase
{
    /// <summary>
    /// Template of one saved payment mode
    /// </summary>
    private DataTemplate PaymentModeItemTemplate => new DataTemplate(BuildPaymentModeItem);

    private Grid BuildPaymentModeItem()
    {
        var itemGrid = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto)
            },
            Margin = new Thickness(0, 5, 0, 0)
        };

        // Column 0 holds the icon and column 1 the text; the Star column takes the remaining
        // width, so long headers squeeze the text and not the buttons in column 2.
        var contentGrid = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Auto)
            },
            ColumnSpacing = 10,
            Padding = new Thickness(10, 5)
        };
        Grid.SetRow(contentGrid, 0);

        var paymentModeImage = new Image
        {
            WidthRequest = 40,
            HeightRequest = 40,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center
        };
        // The icon is derived from the item's PaymentMode value by the converter rather than from
        // a stored image path.
        paymentModeImage.SetBinding(Image.SourceProperty, new Binding("PaymentMode", converter: new PaymentModeTypeToImageSourceConverter()));
        Grid.SetColumn(paymentModeImage, 0);
        contentGrid.Children.Add(paymentModeImage);

        var textStack = new VerticalStackLayout
        {
            VerticalOptions = LayoutOptions.Center
        };
        Grid.SetColumn(textStack, 1);

        var headerLabel = new Label();
        headerLabel.SetBinding(Label.TextProperty, new Binding("HeaderString"));
        textStack.Children.Add(headerLabel);

        var cardNumberLabel = new Label
        {
            Style = FindStyle("SmallGray")
        };
        cardNumberLabel.SetBinding(Label.TextProperty, new Binding("CardNumber"));
        // Visibility comes from comparing PaymentMode with the Card value through the converter,
        // so the card number appears only for card entries.
        cardNumberLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("PaymentMode",
            converter: new ObjectEqualityToTrueConverter(),
            converterParameter: CommonMobileEnumValues.PaymentModeType.Card));
        textStack.Children.Add(cardNumberLabel);
        contentGrid.Children.Add(textStack);

        var buttonStack = new VerticalStackLayout
        {
            Spacing = 5
        };
        Grid.SetColumn(buttonStack, 2);

        var editButton = new Button
        {
            FontSize = 12,
            WidthRequest = 100,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center,
            Style = FindStyle("Secondary"),
            LineBreakMode = LineBreakMode.MiddleTruncation
        };
        editButton.SetBinding(Button.TextProperty, Translate("BirdieV2_FinancesView_Edit"));
        // The edit button's visibility is driven by comparing PaymentMode with the Cash value
        // through a false-returning converter.
        editButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("PaymentMode",
            converter: new ObjectEqualityToFalseConverter(),
            converterParameter: CommonMobileEnumValues.PaymentModeType.Cash));
        // The source is this view because inside the template the BindingContext is the payment
        // mode item, which has no commands; the view model is reached through the view's own
        // BindingContext.
        editButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.EditPaymentModeCommand", source: this));
        // The "." path passes the whole item to the command, so the handler knows which mode to
        // edit.
        editButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
        buttonStack.Children.Add(editButton);

        var deleteButton = new Button
        {
            FontSize = 12,
            WidthRequest = 100,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center,
            LineBreakMode = LineBreakMode.MiddleTruncation,
            Style = FindStyle("Destructive")
        };
        deleteButton.SetBinding(Button.TextProperty, Translate("BirdieV2_Finances_DeletePaymentMode"));
        // Deletion is governed by the item's own IsDeleteable flag, independent of its payment
        // mode type.
        deleteButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDeleteable"));
        deleteButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.DeletePaymentModeCommand", source: this));
        deleteButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
        buttonStack.Children.Add(deleteButton);

        contentGrid.Children.Add(buttonStack);
        itemGrid.Children.Add(contentGrid);

        var separator = new BoxView
        {
            Style = FindStyle("Separator"),
            Margin = new Thickness(0, 10, 0, 0),
            VerticalOptions = LayoutOptions.End,
            HorizontalOptions = LayoutOptions.Fill
        };
        Grid.SetRow(separator, 1);
        itemGrid.Children.Add(separator);

        return itemGrid;
    }

    /// <summary>
    /// Creates the markup extension directly and calls ProvideValue with a null service provider,
    /// yielding a binding that keeps the caption tied to the translation key.
    /// </summary>
    private static BindingBase Translate(string translationKey)
    {
        var extension = new TranslateMarkupExtension { TranslationKey = translationKey };
        return ((IMarkupExtension<BindingBase>)extension).ProvideValue(null);
    }

    /// <summary>
    /// Returns null when the key is missing or the resource is not a Style, which leaves the
    /// control with its default look.
    /// </summary>
    private Style FindStyle(string key)
    {
        // The view's resources are searched before the application's, so a local style overrides
        // an application-wide one with the same key.
        if (Resources.TryGetValue(key, out var value)
            || (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value)))
            return value as Style;
        return null;
    }
}
