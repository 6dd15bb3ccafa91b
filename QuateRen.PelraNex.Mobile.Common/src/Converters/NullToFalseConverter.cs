/*
 * Turns the presence of a bound value into a bool, for example for visibility.
 */
namespace QuateRen.PelraNex.Mobile.Common.Converters
{
    /// <summary>
    /// False when the bound value is null, true otherwise.
    /// </summary>
    public class NullToFalseConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only null counts as missing: an empty string, zero or false still gives true.
            return value != null;
        }

        /// <summary>
        /// One-way only; converting back gives null.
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
