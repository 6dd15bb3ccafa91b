/*
 * Maps a payment mode to the file name of its icon. A value that is not a PaymentModeType gives
 * null, and a PaymentModeType outside the three handled cases throws.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;

namespace QuateRen.PelraNex.Mobile.Common.Converters
{
    public class PaymentModeTypeToImageSourceConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This reads as (value is PaymentModeType) == false, so null and other types return
            // null here instead of failing at the cast below.
            if(value is CommonMobileEnumValues.PaymentModeType == false)
            {
                return null;
            }

            var paymentModeType = (CommonMobileEnumValues.PaymentModeType)value;

            switch (paymentModeType)
            {
                case CommonMobileEnumValues.PaymentModeType.Card:
                    return "paymentmode_card.png";
                case CommonMobileEnumValues.PaymentModeType.Cash:
                    return "paymentmode_cash.png";
                case CommonMobileEnumValues.PaymentModeType.B2B:
                    // B2B has no icon of its own and shows the filled star.
                    return "star_filled.png";
                // Reached by enum values other than Card, Cash and B2B, for example an integer
                // cast to PaymentModeType, or a member added to the enum later.
                default:
                    throw new Exception("Ismeretlen PaymentModeType: " + paymentModeType);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
