/*
 * Handler signature that receives the updated array of earlier chat messages.
 */
namespace QuateRen.PelraNex.Mobile.Common.Chat
{
    public delegate void PreviousChatMessagesUpdatedHandler(ChatMessage[] e);
}
