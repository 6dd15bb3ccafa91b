using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Converters
{
    /// <summary>
    /// Payment mode selection border style converter.
    /// </summary>
    public class PaymentModeSelectionBorderStyleConverter : IValueConverter, IMarkupExtension
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:PaymentModeSelectionBorderStyleConverter"/> class.
        /// </summary>
        public PaymentModeSelectionBorderStyleConverter()
        {
        }

        /// <summary>
        /// Convert the specified value, targetType, parameter and culture.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            // A non-bool or null value falls through to the unselected style, so an unset binding
            // looks unselected.
            if (value is bool isSelected)
            {
                if (!isSelected)
                {
                    // Both "UnSelectedPaymentMode" and "SelectedPaymentMode" must exist in the
                    // application resources, or the lookup throws.
                    return (Style)Application.Current.Resources["UnSelectedPaymentMode"];
                }

                return (Style)Application.Current.Resources["SelectedPaymentMode"];
            }

            return (Style)Application.Current.Resources["UnSelectedPaymentMode"];
        }

        /// <summary>
        /// Convert the back value, targetType, parameter and culture.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            // The binding is one way, so converting back yields null.
            return null!;
        }

        /// <summary>
        /// Provides the value.
        /// </summary>
        /// <returns>The value.</returns>
        /// <param name="serviceProvider">Service provider.</param>
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
