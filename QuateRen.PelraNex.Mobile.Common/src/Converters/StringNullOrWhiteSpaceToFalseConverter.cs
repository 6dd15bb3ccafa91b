/*
 * Reports whether a bound value has any visible text.
 */
namespace QuateRen.PelraNex.Mobile.Common.Converters
{
    /// <summary>
    /// False for a null, empty or whitespace text, true otherwise.
    /// </summary>
    public class StringNullOrWhiteSpaceToFalseConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value is checked through ToString, so the number 0 gives true, and a string
            // holding only spaces or tabs gives false.
            return !string.IsNullOrWhiteSpace(value?.ToString());
        }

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
