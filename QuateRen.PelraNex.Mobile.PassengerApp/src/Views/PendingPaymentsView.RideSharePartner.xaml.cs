/*
 * Builds in code the data template for one ride-share partner row: a horizontal row of small gray
 * labels bound to the item's PhoneNumber, FullName and Reaction. The phone-number and full-name
 * labels both take their visibility from FullName, through opposite null converters, so which one
 * shows depends on whether a name is set. Each status label passes a different RideShareReaction
 * value to an equality converter. Its text comes from a translation binding that Translate
 * returns.
 */
using QuateRen.PelraNex.Mobile.Common.Converters;
using QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions;
using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class PendingPaymentsView : ViewBase
{
    private sealed partial class cr
    {
        internal sealed partial class cs
        {
            internal object LoadDataTemplate()
            {
                HorizontalStackLayout partnerLayout = new HorizontalStackLayout { Spacing = 5.0 };
                // Each template instance gets its own name scope, so names inside one row stay
                // separate from the page and from other rows.
                NameScope.SetNameScope(partnerLayout, new NameScope());

                Label phoneNumberLabel = new Label();
                phoneNumberLabel.SetBinding(Label.TextProperty, new Binding("PhoneNumber"));
                // Visibility follows FullName rather than PhoneNumber, which pairs this label with
                // the full-name label below.
                phoneNumberLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("FullName", converter: new NullToTrueConverter()));
                phoneNumberLabel.SetDynamicResource(VisualElement.StyleProperty, "SmallGray");
                partnerLayout.Children.Add(phoneNumberLabel);

                Label fullNameLabel = new Label();
                fullNameLabel.SetBinding(Label.TextProperty, new Binding("FullName"));
                fullNameLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("FullName", converter: new NullToFalseConverter()));
                fullNameLabel.SetDynamicResource(VisualElement.StyleProperty, "SmallGray");
                partnerLayout.Children.Add(fullNameLabel);

                Label refusedLabel = new Label();
                refusedLabel.SetBinding(Label.TextProperty, Translate("PendingPayments_Refused"));
                // The converter parameter sets which Reaction value makes this label visible; the
                // accepted and pending labels repeat the pattern with their own values.
                refusedLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Reaction", converter: new ObjectEqualityToTrueConverter(), converterParameter: RideShareReaction.Refused));
                refusedLabel.SetDynamicResource(VisualElement.StyleProperty, "SmallGray");
                // Only the refused and accepted labels override the text color; the pending label
                // keeps the color from the SmallGray style.
                refusedLabel.SetDynamicResource(Label.TextColorProperty, "BirdieDarkRed");
                partnerLayout.Children.Add(refusedLabel);

                Label acceptedLabel = new Label();
                acceptedLabel.SetBinding(Label.TextProperty, Translate("PendingPayments_Accepted"));
                acceptedLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Reaction", converter: new ObjectEqualityToTrueConverter(), converterParameter: RideShareReaction.Accepted));
                acceptedLabel.SetDynamicResource(VisualElement.StyleProperty, "SmallGray");
                acceptedLabel.SetDynamicResource(Label.TextColorProperty, "BirdieGreen");
                partnerLayout.Children.Add(acceptedLabel);

                Label pendingLabel = new Label();
                pendingLabel.SetBinding(Label.TextProperty, Translate("PendingPayments_Pending"));
                pendingLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Reaction", converter: new ObjectEqualityToTrueConverter(), converterParameter: RideShareReaction.Pending));
                pendingLabel.SetDynamicResource(VisualElement.StyleProperty, "SmallGray");
                partnerLayout.Children.Add(pendingLabel);

                // The root layout is returned as the content that the template creates for each
                // item.
                return partnerLayout;
            }

            /// <summary>
            /// Runs the translate markup extension directly in code, passing a null service
            /// provider, and returns its binding for use as a label's Text.
            /// </summary>
            private static BindingBase Translate(string translationKey)
            {
                TranslateMarkupExtension translation = new TranslateMarkupExtension { TranslationKey = translationKey };
                return ((IMarkupExtension<BindingBase>)translation).ProvideValue(null);
            }
        }
    }
}
