/*
 * An abstract chat sender that queues outgoing messages in a resolved ChatMessageStorageManager
 * and drains them through a background loop calling the derived SendMessages. Derived classes call
 * FireOnMessageSent once a message is delivered; the base class's own handler on OnMessageSent
 * then marks the matching pending message as sent and removes it from the queue. History updates
 * raised by the storage manager are relayed through OnPreviousMessagesUpdated. Dispose stops the
 * loop by cancelling its token and detaches every event handler.
 */
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.ServiceData.DTOs.Chat;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuateRen.PelraNex.Mobile.Common.Chat
{
    public abstract class ChatManagerBase : IDisposable
    {
        public event ChatMessageSentHandler OnMessageSent;
        public event PreviousChatMessagesUpdatedHandler OnPreviousMessagesUpdated;
        private readonly ChatMessageStorageManager _storageManager;
        /// <summary>
        /// Allows only one SendMessages pass at a time.
        /// </summary>
        private readonly SemaphoreSlim semaphore;
        private CancellationTokenSource _messageSenderTokenSource;
        private CancellationToken _messageSenderToken;
        private bool _isDisposed;

        protected ChatManagerBase()
        {
            semaphore = new SemaphoreSlim(1, 1);

            _storageManager = Resolver.Resolve<ChatMessageStorageManager>();

            // Subscribed first, so this removal runs before any handler added later.
            this.OnMessageSent += ChatManager_OnMessageSent;

            _storageManager.OnPreviousMessagesUpdated += StorageManager_OnPreviousMessagesUpdated;

            _messageSenderTokenSource = new CancellationTokenSource();
            _messageSenderToken = _messageSenderTokenSource.Token;
            // The loop starts here, so it can call SendMessages before a derived constructor body
            // has run. It keeps going until Dispose cancels the token.
            Task.Run(RunSendMessagesAsync);
        }

        protected abstract Task SendMessages();

        private void StorageManager_OnPreviousMessagesUpdated(ChatMessage[] e)
        {
            OnPreviousMessagesUpdated?.Invoke(e);
        }

        private void ChatManager_OnMessageSent(ChatMessage e)
        {
            if (e == null)
                return;

            // Matches by MessageId. A sent message that is not, or never was, in the pending list
            // is ignored.
            var messageToSend = _storageManager?.GetMessagesToSend()?.FirstOrDefault(x => x.MessageId == e.MessageId);
            if (messageToSend == null)
                return;

            // Flagged before removal, so anything holding this same instance sees it as sent after
            // it leaves the queue.
            messageToSend.IsSentSuccessfully = true;

            _storageManager.RemovePendingMessage(e.MessageId);
        }

        private async Task RunSendMessagesAsync()
        {
            // The token is checked only between passes, so after cancellation the current
            // SendMessages call and its delay finish first.
            while (!_messageSenderToken.IsCancellationRequested)
            {
                try
                {
                    await this.semaphore.WaitAsync();
                    // An exception from SendMessages is logged and the next pass tries again;
                    // the finally still frees the semaphore.
                    await SendMessages();
                }
                catch (Exception ex)
                {
                    Logging.MobileLogger.Instance.LogInfo($"{nameof(ChatManagerBase)} SendMessages failed: {ex}");
                }
                finally
                {
                    this.semaphore.Release();
                }

                // With fewer than 20 pending messages the loop waits 2 seconds, otherwise 0.5
                // seconds; for example 5 pending gives 2000 ms and 25 gives 500 ms. A null list
                // makes the comparison false and takes the 500 ms branch.
                if (_storageManager?.GetMessagesToSend()?.Count() < 20)
                    await Task.Delay(2000);
                else
                    await Task.Delay(500);
            }
        }

        /// <param name="previousMessages">Null or less than 1 count</param>
        protected void SetPreviousMessages(IEnumerable<ChatMessage> previousMessages)
        {
            _storageManager.SetPreviousChatMessages(previousMessages);
        }

        /// <summary>
        /// Enqueue message to send.
        /// </summary>
        public void Send(ChatMessage chatMessage)
        {
            // Null is ignored. The message is only queued here and goes out on a later pass of the
            // send loop.
            if(chatMessage == null)
                return;

            _storageManager?.Add(chatMessage);
        }

        /// <summary>
        /// Creates a new, 'virgin' <see cref="ChatMessage"/> instance.
        /// </summary>
        public ChatMessage Create()
        {
            // The message is not queued; pass it to Send once it is filled in.
            return _storageManager?.Create();
        }

        protected ChatMessage[] GetPreviousChatMessages()
        {
            return _storageManager?.GetPreviousChatMessages();
        }

        protected IEnumerable<ChatMessage> GetChatMessagesToSend()
        {
            return _storageManager?.GetMessagesToSend();
        }

        protected ChatMessageDirection GetMessageDirection(bool asDriver, bool isDriverToCustomer)
        {
            // Direction is judged from the viewer's side. As driver, a driver-to-customer message
            // is Outgoing; as customer, the same message is Incoming, and customer-to-driver
            // messages are the reverse.
            if (asDriver)
            {
                return
                    isDriverToCustomer
                    ?
                    ChatMessageDirection.Outgoing
                    :
                    ChatMessageDirection.Incoming;
            }
            else
            {
                return
                    isDriverToCustomer
                    ?
                    ChatMessageDirection.Incoming
                    :
                    ChatMessageDirection.Outgoing;
            }
        }

        protected long GetSenderId(bool isDriverToCustomer, long customerId, long driverId)
        {
            // For driver-to-customer messages the driver is the sender and GetTargetId gives the
            // customer; otherwise the roles swap.
            return
                isDriverToCustomer
                ?
                driverId
                :
                customerId;
        }

        protected long GetTargetId(bool isDriverToCustomer, long customerId, long driverId)
        {
            return
                isDriverToCustomer
                ?
                customerId
                :
                driverId;
        }

        protected virtual void FireOnMessageSent(ChatMessage message)
        {
            // Raising this also runs ChatManager_OnMessageSent, which clears the message from the
            // pending queue.
            OnMessageSent?.Invoke(message);
        }

        protected virtual void FireOnPreviousMessagesUpdated(ChatMessage[] messages)
        {
            OnPreviousMessagesUpdated?.Invoke(messages);
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            Logging.MobileLogger.Instance.LogInfo($"{nameof(ChatManagerBase)} Dispose started. {nameof(_isDisposed)}: {_isDisposed} | {nameof(disposing)}: {disposing}");

            // Repeated calls return here after logging, so the disposal work runs once.
            if (_isDisposed)
                return;

            if (disposing)
            {
                if (_storageManager != null)
                {
                    Logging.MobileLogger.Instance.LogInfo("ChatManagerBase:Dispose: _storageManager was not null, unsubscribing events");
                    _storageManager.OnPreviousMessagesUpdated -= StorageManager_OnPreviousMessagesUpdated;
                }

                if (OnMessageSent != null)
                {
                    Logging.MobileLogger.Instance.LogInfo("ChatManagerBase:Dispose: OnMessageSent was not null, unsubscribing events");
                    // Removes every subscriber, including this instance's own
                    // ChatManager_OnMessageSent.
                    foreach (Delegate d in OnMessageSent.GetInvocationList())
                    {
                        OnMessageSent -= d as ChatMessageSentHandler;
                    }
                }
                if (OnPreviousMessagesUpdated != null)
                {
                    Logging.MobileLogger.Instance.LogInfo("ChatManagerBase:Dispose: OnPreviousMessagesUpdated was not null, unsubscribing events");
                    foreach (Delegate d in OnPreviousMessagesUpdated.GetInvocationList())
                    {
                        OnPreviousMessagesUpdated -= d as PreviousChatMessagesUpdatedHandler;
                    }
                }
                if (_messageSenderToken != null && _messageSenderToken.CanBeCanceled)
                {
                    Logging.MobileLogger.Instance.LogInfo("ChatManagerBase:Dispose: _messageSenderToken was not null and it can be cancelled, cancelling tokensource");
                    // Cancelling ends RunSendMessagesAsync after its current pass and delay, and
                    // the source is disposed right after.
                    _messageSenderTokenSource.Cancel();
                    _messageSenderTokenSource?.Dispose();
                }
            }

            _isDisposed = true;
            Logging.MobileLogger.Instance.LogInfo($"{nameof(ChatManagerBase)} Dispose finished");
        }
    }
}
