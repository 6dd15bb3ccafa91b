/*
 * Builds the placeholder shown when no payments are pending: a centered, word-wrapped label whose
 * text is bound through the translation markup extension and whose style is found by key.
 */
using QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions;
using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PendingPaymentsView : ViewBase
{
    private DataTemplate CreateNoPendingPaymentsTemplate()
    {
        // The factory runs on every instantiation, so each use gets its own label.
        return new DataTemplate(() =>
        {
            var label = new Label
            {
                Margin = new Thickness(0, 20),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Fill,
                LineBreakMode = LineBreakMode.WordWrap
            };

            var translation = new TranslateMarkupExtension { TranslationKey = "PendingPayments_NoPendingPayments" };
            // The extension is invoked from code rather than XAML, so no service provider is
            // passed.
            label.SetBinding(Label.TextProperty, ((IMarkupExtension<BindingBase>)translation).ProvideValue(null));
            label.Style = this.FindStyle("SmallGray");

            return label;
        });
    }

    private Style FindStyle(string key)
    {
        // View resources take precedence over application resources.
        if (this.Resources.TryGetValue(key, out var value) || (Application.Current?.Resources.TryGetValue(key, out value) ?? false))
        {
            // A non-Style value under the key also yields null.
            return value as Style;
        }

        return null;
    }
}
