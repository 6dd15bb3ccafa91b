/*
 * Holds the previous-message array, which starts empty, and the list of messages waiting to be
 * sent.
 */
using System.Collections.Generic;

namespace QuateRen.PelraNex.Mobile.Common.Chat
{
    public sealed class ChatMessageStorage
    {
        public ChatMessage[] PreviousMessages { get; set; } = new ChatMessage[0];
        public List<ChatMessage> MessagesToSend { get; } = new List<ChatMessage>();
    }
}
