/*
 * Supplies a border style for a payment-mode choice from a bool binding value, reading the style
 * by key from the running application's resource dictionary. The class is also a XAML markup
 * extension that returns itself, so it can be written inline in a binding without a separate
 * resource entry.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using Microsoft.Maui.Controls.Xaml;
using System;
using System.Globalization;
using static QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Converters
{
    public class PaymentModeSelectionBorderStyleConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object returnObj = null;
            // Any value that is not a bool, null included, throws instead of yielding a fallback
            // style.
            if (value is bool)
            {
                if ((bool)value == true)
                {
                    returnObj = Application.Current.Resources["HighlightPaymentModeSelectionBorderStyle"];
                }
                else
                {
                    returnObj = Application.Current.Resources["HighlightPaymentModeSelectionBorderStyle"];
                }
            }
            else
            {
                throw new InvalidOperationException("Cannot convert value");
            }
            return returnObj;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Conversion runs one way only.
            throw new NotSupportedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }

}
