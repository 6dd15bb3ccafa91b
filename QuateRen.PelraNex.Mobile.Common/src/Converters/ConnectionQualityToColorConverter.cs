/*
 * Maps a connection quality value to a colour name string for XAML bindings. It works one way only
 * and can be used inline as a markup extension.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace QuateRen.PelraNex.Mobile.Common.Converters
{
    public class ConnectionQualityToColorConverter : IValueConverter, IMarkupExtension
    {
        public ConnectionQualityToColorConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not a ConnectionQuality, including null, yields null rather than a
            // colour.
            if (value is CommonMobileEnumValues.ConnectionQuality)
            {
                switch ((CommonMobileEnumValues.ConnectionQuality)value)
                {
                    case CommonMobileEnumValues.ConnectionQuality.Good:
                        return "Green";
                    case CommonMobileEnumValues.ConnectionQuality.Fair:
                        return "Yellow";
                    case CommonMobileEnumValues.ConnectionQuality.Poor:
                        return "Orange";
                    case CommonMobileEnumValues.ConnectionQuality.Disconnected:
                        return "Red";
                    // Reached by an enum value outside the four named members, for example one
                    // cast from an undefined integer, and it gives Black.
                    default:
                        return "Black";
                }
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
