/*
 * Replaces a null, empty or whitespace-only string with the converter parameter. Any other value
 * is returned unchanged.
 */
namespace QuateRen.PelraNex.Mobile.Common.Converters
{
    public class StringNullOrWhiteSpaceToConverterParameterConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // For a value that is not a string, as gives null, so such values skip this block and
            // fall through to the null check.
            var stringValue = value as string;

            if (stringValue is not null)
            {
                if(string.IsNullOrWhiteSpace(stringValue))
                {
                    return parameter;
                }

                return value;
            }

            if(value is null)
            {
                return parameter;
            }

            // Non-string objects pass through untouched, for example 5 stays 5 and is not swapped
            // for the parameter.
            return value;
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
