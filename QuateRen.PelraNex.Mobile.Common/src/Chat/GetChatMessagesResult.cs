/*
 * An outcome wrapper for chat history refreshes that holds only a success flag.
 */
namespace QuateRen.PelraNex.Mobile.Common.Chat
{
    public class GetChatMessagesResult
    {
        public bool Success { get; set; }
    }
}
