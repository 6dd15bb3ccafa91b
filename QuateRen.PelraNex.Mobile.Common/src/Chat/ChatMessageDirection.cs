/*
 * Direction of a chat message. Incoming is 0, so it is the default value.
 */
namespace QuateRen.PelraNex.Mobile.Common.Chat
{
    public enum ChatMessageDirection
    {
        Incoming = 0,
        Outgoing = 1
    }
}
