/*
 * One chat message: id, content, sent time and a MessageSenderType that says who sent it.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.TechnicalChat
{
    public class TechnicalChatMessageInfo
    {
        public long MessageId { get; set; }
        public string MessageContent { get; set; }
        public DateTime SentTime { get; set; }
        public MessageSenderType SenderType { get; set; }
    }
}
