namespace QuateRen.PelraNex.Mobile.Common.Converters
{
    /// <summary>
    /// Shows a date as the app's relative date and time text; not a date gives null.
    /// </summary>
    public class DateTimeToStringConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DateTime dateTime ? UIHelpers.DateHelper.GetPenaltyDateFormat(dateTime) : null;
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
