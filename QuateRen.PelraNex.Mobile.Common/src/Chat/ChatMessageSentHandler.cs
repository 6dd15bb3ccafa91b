namespace QuateRen.PelraNex.Mobile.Common.Chat
{
    /// <param name="e">A szerver által visszadobott érték, ideális esetben ugyanaz, mint amit elküldtünk volt</param>
    public delegate void ChatMessageSentHandler(ChatMessage e);
}
