/*
 * Lets markup show one set text wherever the converter is bound.
 */
namespace QuateRen.PelraNex.Mobile.Common.Converters
{
    /// <summary>
    /// Always gives FixedValue, whatever is bound.
    /// </summary>
    public class FixedStringValueConverter : IValueConverter
    {
        /// <summary>
        /// Set in markup; if left unset, Convert returns null.
        /// </summary>
        public string FixedValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return FixedValue;
        }

        /// <summary>
        /// There is nothing to convert back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
