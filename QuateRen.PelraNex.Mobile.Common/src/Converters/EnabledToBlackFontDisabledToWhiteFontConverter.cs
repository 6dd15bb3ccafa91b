/*
 * Picks a text colour from a bound bool by looking up application resources: "ColorBlack" for
 * true, "ColorWhite" for false, and "ColorRed" for null or any value that is not a bool.
 */
namespace QuateRen.PelraNex.Mobile.Common.Converters
{
    public class EnabledToBlackFontDisabledToWhiteFontConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
            {
                var inputValue = (bool)value;

                if (inputValue is true)
                {
                    // The resource is looked up on each conversion and cast to Color, so the key
                    // must exist and must hold a Color.
                    return (Color)Application.Current.Resources["ColorBlack"];
                }
                else
                {
                    return (Color)Application.Current.Resources["ColorWhite"];
                }
            }
            else
            {
                return (Color)Application.Current.Resources["ColorRed"];
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returning itself lets XAML use the converter directly as a markup extension, without
        /// declaring it as a resource first.
        /// </summary>
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
