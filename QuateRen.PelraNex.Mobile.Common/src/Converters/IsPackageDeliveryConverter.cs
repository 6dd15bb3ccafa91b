/*
 * Tells a binding whether a value's text is exactly PackageDelivery.
 */
namespace QuateRen.PelraNex.Mobile.Common.Converters
{
    /// <summary>
    /// True when the value names a package delivery.
    /// </summary>
    public class IsPackageDeliveryConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Compares the ToString text with == (ordinal, case-sensitive), so an enum member with
            // that name or the same string matches; null gives false.
            return value?.ToString() == "PackageDelivery";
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
