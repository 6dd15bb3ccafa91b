using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Chat;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Converters
{
    /// <summary>
    /// Chat bubble border style converter.
    /// </summary>
    public class ChatBubbleBorderStyleConverter : IValueConverter, IMarkupExtension
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:ChatBubbleBorderStyleConverter"/> class.
        /// </summary>
        public ChatBubbleBorderStyleConverter()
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
            // Anything that is not a chat message gets no style, so the bubble keeps its default
            // look.
            if (value is ChatMessage message)
            {
                switch (message.Direction)
                {
                    case ChatMessageDirection.Incoming:
                        // The "ChatBubbleIn" and "ChatBubbleOut" resources must exist in the
                        // application resources. An indexer lookup of a missing key throws instead
                        // of returning null.
                        return (Style)Application.Current.Resources["ChatBubbleIn"];
                    case ChatMessageDirection.Outgoing:
                        return (Style)Application.Current.Resources["ChatBubbleOut"];
                    default:
                        // An unexpected direction is logged and no style is returned, instead of
                        // throwing from inside a binding.
                        MobileLogger.Instance.LogInfo($"{nameof(ChatBubbleBorderStyleConverter)} at {nameof(Convert)}: {message.Direction} is not a valid value of type MessageDirection");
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
