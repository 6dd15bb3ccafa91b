using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Chat;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Converters
{
    /// <summary>
    /// Chat bubble text style converter.
    /// </summary>
    public class ChatBubbleTextStyleConverter : IValueConverter, IMarkupExtension
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:ChatBubbleTextStyleConverter"/> class.
        /// </summary>
        public ChatBubbleTextStyleConverter()
        {
        }

        /// <summary>
        /// Convert the specified value, targetType, parameter and culture.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            // The text style pairs with the bubble border converter: incoming messages use black
            // text and outgoing ones use white, to match their bubble backgrounds.
            if (value is ChatMessage message)
            {
                switch (message.Direction)
                {
                    case ChatMessageDirection.Incoming:
                        // "SmallBlack" and "SmallWhite" must be defined in the application
                        // resources, or the lookup throws.
                        return (Style)Application.Current.Resources["SmallBlack"];
                    case ChatMessageDirection.Outgoing:
                        return (Style)Application.Current.Resources["SmallWhite"];
                    default:
                        MobileLogger.Instance.LogInfo($"{nameof(ChatBubbleTextStyleConverter)} at {nameof(Convert)}: {message.Direction} is not a valid value of type MessageDirection");
                        return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Convert the back value, targetType, parameter and culture.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            // The binding is one way, so converting back yields null.
            return null!;
        }

        /// <summary>
        /// Provides the value.
        /// </summary>
        /// <returns>The value.</returns>
        /// <param name="serviceProvider">Service provider.</param>
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
