/*
 * Works only from the view back to the view model: Convert always throws, and ConvertBack wraps
 * the view's INavigation in a ViewModelNavigation.
 */
using QuateRen.PelraNex.Mobile.Common.Managers;

namespace QuateRen.PelraNex.Mobile.Common.Converters
{
    public class NavigationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-null value that is not an INavigation throws at the cast.
            return new ViewModelNavigation((INavigation)value);
        }
    }
}
