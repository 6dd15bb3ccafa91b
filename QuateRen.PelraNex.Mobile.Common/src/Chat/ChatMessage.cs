/*
 * A chat message model shared by the send queue and the history. IsSentSuccessfully and
 * NotificationDisplayableMessage go through SetProperty; the rest are plain auto-properties.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using System;

namespace QuateRen.PelraNex.Mobile.Common.Chat
{
    public class ChatMessage : ObservableObject
    {
        /// <summary>
        /// Locally created messages get negative ids from ChatMessageStorageManager.Create.
        /// ChatManagerBase matches sent messages to pending ones by this id.
        /// </summary>
        public long MessageId { get; set; }

        public long RideId { get; set; }

        public long TargetId { get; set; }

        public long SenderId { get; set; }

        public ChatMessageDirection Direction { get; set; }

        public string Text { get; set; }

        public DateTime TimeStamp { get; set; }

        private bool _isSentSuccessfully;
        public bool IsSentSuccessfully
        {
            get => _isSentSuccessfully;
            set
            {
                SetProperty(ref _isSentSuccessfully, value);
            }
        }

        private string _notificationDisplayableMessage;
        public string NotificationDisplayableMessage
        {
            get => _notificationDisplayableMessage;
            set
            {
                SetProperty(ref _notificationDisplayableMessage, value);
            }
        }
    }
}
