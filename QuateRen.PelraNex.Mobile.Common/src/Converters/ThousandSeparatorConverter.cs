/*
 * Shows whole numbers with a space between thousands and two decimals. Zero, null and values that
 * do not parse as int give an empty string. ConvertBack removes the spaces and parses the text
 * back into a double.
 */
using System.Globalization;

namespace QuateRen.PelraNex.Mobile.Common.Converters
{
    public class ThousandSeparatorConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is null)
            {
                return string.Empty;
            }

            int intData = 0;

            // The value's text must parse as int, so "12.5" or a number beyond the int range gives
            // an empty string, just as zero does.
            if (int.TryParse(value.ToString(), out intData) == false || intData == 0)
            {
                return string.Empty;
            }

            // The number format is cloned because the one from InvariantCulture is read-only, and
            // setting its separator directly would throw.
            var numberFormat = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
            numberFormat.NumberGroupSeparator = " ";
            // For example, 1234567 becomes "1 234 567.00", with a point as the decimal separator.
            return intData.ToString("#,0.00", numberFormat);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is null)
            {
                return 0;
            }

            double result = 0;
            // Removing the spaces undoes the grouping, so "1 234 567.00" parses back to 1234567.
            // Null or text that fails to parse gives 0.
            if (double.TryParse(value.ToString().Replace(" ", string.Empty), NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out result) == false)
            {
                return 0;
            }

            return result;
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
