namespace QuateRen.PelraNex.Mobile.Common.Converters
{
    /// <summary>
    /// Trims a name; a missing or blank name gives an empty text.
    /// </summary>
    public class PassengerNameToValidStringConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value?.ToString()?.Trim() ?? string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
