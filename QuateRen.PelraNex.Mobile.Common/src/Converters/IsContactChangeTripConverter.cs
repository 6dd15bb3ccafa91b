/*
 * Tells a binding whether a value's text is exactly ContactChangeTrip.
 */
namespace QuateRen.PelraNex.Mobile.Common.Converters
{
    /// <summary>
    /// True when the value names a contact change trip.
    /// </summary>
    public class IsContactChangeTripConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Compares the ToString text with == (ordinal, case-sensitive), so an enum member with
            // that name or the same string matches; null gives false.
            return value?.ToString() == "ContactChangeTrip";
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
