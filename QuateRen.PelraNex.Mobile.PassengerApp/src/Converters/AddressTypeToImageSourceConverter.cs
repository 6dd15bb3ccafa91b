/*
 * A value converter for XAML bindings that turns an AddressType into the file name of an icon
 * image for home, work, favourite or last-ordered addresses.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using static QuateRen.PelraNex.Mobile.PassengerApp.Entites.PassengerAppEnumValues;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Converters
{
    public class AddressTypeToImageSourceConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            // Null or a value of any other type yields null, so the binding gets no image.
            if (!(value is AddressType))
                return null;

            var addressType = (AddressType)value;
            switch (addressType)
            {
                case AddressType.Home:
                    return "home_16.png";
                case AddressType.Work:
                    return "work_16.png";
                case AddressType.Favourite:
                    return "favourite_16.png";
                case AddressType.LastOrdered:
                    return "history_16.png";
            }

            // Any other AddressType value also yields no image.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        /// <summary>
        /// Returning itself lets the converter be used directly as a markup extension in XAML,
        /// without declaring it as a resource.
        /// </summary>
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
