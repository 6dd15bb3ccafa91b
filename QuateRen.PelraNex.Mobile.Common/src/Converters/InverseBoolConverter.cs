/*
 * Flips a boolean for data binding in both directions, and the converter serves as its own markup
 * extension.
 */
namespace QuateRen.PelraNex.Mobile.Common.Converters
{
    /// <summary>
    /// Negates a bool; anything that is not true gives true.
    /// </summary>
    public class InverseBoolConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is true);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Negating on the way back too lets a two-way binding round-trip: true shows as false,
            // and writing false stores true.
            return !(value is true);
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning itself lets XAML use the converter inline as a markup extension.
            return this;
        }
    }
}
