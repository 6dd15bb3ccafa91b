/*
 * Gives a binding the icon file name for a favourite place's type.
 */
using static QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;

namespace QuateRen.PelraNex.Mobile.Common.Converters
{
    /// <summary>
    /// Maps a favourite place's type to its icon file; other values get the favourite icon.
    /// </summary>
    public class FavouritePlaceTypeToImageSourceConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cases are constant patterns, so only a boxed FavouritePlaceType Home or Work
            // matches one; null, the text "Home" or a plain int falls to the favourite icon.
            switch (value)
            {
                case FavouritePlaceType.Home:
                    return "home_16.png";
                case FavouritePlaceType.Work:
                    return "work_16.png";
                default:
                    return "favourite_16.png";
            }
        }

        /// <summary>
        /// One-way only: converting back gives null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
