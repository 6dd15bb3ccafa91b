/*
 * Turns an Address into one display line for XAML bindings, or null when there is nothing to show.
 * It is also a markup extension, so it can be written inline in XAML without a resource entry, and
 * converting back is not supported.
 */
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace QuateRen.PelraNex.Mobile.Common.Converters
{
    public class AddressToStringConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Address)
            {
                var _addr = (Address)value;
                // Only these four fields are checked. When all of them are null, empty or
                // whitespace, the binding gets null instead of whatever the helper would build.
                if (string.IsNullOrWhiteSpace(_addr.City) && string.IsNullOrWhiteSpace(_addr.Street) && string.IsNullOrWhiteSpace(_addr.Number) && string.IsNullOrWhiteSpace(_addr.ZipCode))
                {
                    return null;
                }
                return AddressHelper.GetAreaAndStreetAndNumberString(_addr);
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
