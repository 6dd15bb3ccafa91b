namespace QuateRen.PelraNex.Mobile.Common.Converters
{
    /// <summary>
    /// False when the value equals the parameter by ToString, as ObjectEqualityToTrueConverter compares.
    /// </summary>
    public class ObjectEqualityToFalseConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value?.ToString() != parameter?.ToString();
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
