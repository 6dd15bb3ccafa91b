/*
 * Converts a PaymentMode into a display label, looking up the cash or bank card text for the
 * current culture through the TranslationManager in the IOC container.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using QuateRen.PelraNex.Mobile.Common.Managers;
using static QuateRen.PelraNex.Mobile.PassengerApp.Entites.PassengerAppEnumValues;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Converters
{
    public class PaymentTypeToStringConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            PaymentMode type;

            if (value is PaymentMode)
            {
                type = (PaymentMode)value;
            }
            else
            {
                // Null or a value of any other type returns null instead of a label.
                return null;
            }

            switch (type)
            {
                case PaymentMode.Cash:
                    return TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelCashPayment");
                case PaymentMode.BankCard:
                    return TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelBankCardPayment");
            }

            // Any other PaymentMode gets this fixed untranslated string.
            return "UNKNOWN_PAYMENT_MODE";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The conversion is one-way, so a two-way binding that tries to write back throws
            // here.
            throw new NotSupportedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
