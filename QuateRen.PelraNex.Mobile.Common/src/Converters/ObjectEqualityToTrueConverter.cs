/*
 * Returns true when the value and the converter parameter have the same ToString() text, so mixed
 * types compare by their text.
 */
namespace QuateRen.PelraNex.Mobile.Common.Converters
{
    public class ObjectEqualityToTrueConverter : IValueConverter , IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // For example, the int 3 with parameter "3" gives true, and a null value with a null
            // parameter also gives true.
            return value?.ToString() == parameter?.ToString();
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
