/*
 * Keeps one chat's history array and outgoing queue, guards each with its own lock, and raises
 * OnPreviousMessagesUpdated whenever the history is replaced. ChatManagerBase creates messages
 * here, queues them with Add, and removes them with RemovePendingMessage once delivery is
 * reported. The lock objects and the local id counter are static, so every instance shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuateRen.PelraNex.Mobile.Common.Chat
{
    public sealed class ChatMessageStorageManager
    {
        public event PreviousChatMessagesUpdatedHandler OnPreviousMessagesUpdated;
        static readonly object _previousMessagesLockObject = new object();
        static readonly object _messagesToSendLockObject = new object();
        /// <summary>
        /// Decremented for each created message, so local ids run -1, -2, -3 across all instances
        /// for the life of the process.
        /// </summary>
        static long _currentLocalChatMessageId = 0;

        private ChatMessageStorage _storage = new ChatMessageStorage();

        public ChatMessageStorageManager()
        {
        }

        ~ChatMessageStorageManager()
        {
            if (OnPreviousMessagesUpdated != null)
            {
                foreach (Delegate d in OnPreviousMessagesUpdated.GetInvocationList())
                {
                    OnPreviousMessagesUpdated -= d as PreviousChatMessagesUpdatedHandler;
                }
            }


            if (_storage != null)
            {
                lock (_previousMessagesLockObject)
                {
                    if (_storage != null)
                        _storage.PreviousMessages = new ChatMessage[0];
                }
                lock (_messagesToSendLockObject)
                {
                    _storage?.MessagesToSend?.Clear();
                }
            }
        }

        public ChatMessage[] GetPreviousChatMessages()
        {
            // Returns the stored array. SetPreviousChatMessages assigns a new array rather than
            // editing one already returned.
            return _storage.PreviousMessages;
        }

        public IEnumerable<ChatMessage> GetMessagesToSend()
        {
            // Returns the live list, so callers see later Add and RemovePendingMessage changes.
            return _storage.MessagesToSend;
        }

        private long GenerateNextLocalChatMessageId()
        {
            return --_currentLocalChatMessageId;
        }

        /// <param name="messages">Null or less than 1 count</param>
        public void SetPreviousChatMessages(IEnumerable<ChatMessage> messages)
        {
            lock (_previousMessagesLockObject)
            {
                // The history is emptied first, so readers see an empty array until the new one is
                // filled in.
                _storage.PreviousMessages = new ChatMessage[0];
            }

            if (messages == null || messages.Count() < 1)
            {
                // Subscribers get an empty array, never null, for a cleared history.
                OnPreviousMessagesUpdated?.Invoke(new ChatMessage[0]);
                return;
            }

            messages = messages.OrderBy(x => x.TimeStamp);
            lock (_previousMessagesLockObject)
            {
                _storage.PreviousMessages = new ChatMessage[messages.Count()];
                // Slots whose source element is null stay null in the stored array.
                for (int i = 0; i < messages.Count(); i++)
                {
                    if (messages?.ElementAtOrDefault(i) != null)
                    {
                        _storage.PreviousMessages[i] = messages.ElementAt(i);
                    }
                }
            }

            // Raised outside the lock with a separate array built from the ordered sequence, not
            // the stored instance.
            OnPreviousMessagesUpdated?.Invoke(messages.ToArray());
        }

        /// <summary>
        /// Enqueue message to send.
        /// </summary>
        public void Add(ChatMessage chatMessage)
        {
            if (chatMessage == null)
                return;

            lock (_messagesToSendLockObject)
            {
                _storage.MessagesToSend.Add(chatMessage);
            }
        }

        public ChatMessage Create()
        {
            // Only builds the message; it is not queued until Add is called. TimeStamp uses local
            // time.
            return new ChatMessage()
            {
                Direction = ChatMessageDirection.Outgoing,
                IsSentSuccessfully = false,
                MessageId = GenerateNextLocalChatMessageId(),
                TimeStamp = DateTime.Now
            };
        }

        public bool RemovePendingMessage(long messageId)
        {
            try
            {
                lock (_messagesToSendLockObject)
                {
                    // Only the first message with this id is removed.
                    ChatMessage messageToRemove = _storage.MessagesToSend.FirstOrDefault(x => x.MessageId == messageId);
                    // A missing id still returns true; false comes only from a caught exception.
                    if (messageToRemove == null)
                        return true;
                    _storage.MessagesToSend.Remove(messageToRemove);

                    return true;
                }
            }
            catch (Exception ex)
            {
                Logging.MobileLogger.Instance.LogException(ex, "Could not remove pending chat message");
                return false;
            }
        }
    }
}
