using System.Collections.Generic;
using QuateRen.PelraNex.Mobile.Common.Entities.PushNotification;
using QuateRen.PelraNex.Mobile.Common.Logging;

namespace QuateRen.PelraNex.Mobile.Common.Managers
{
    /// <summary>
    /// Handles push notification messages.
    /// </summary>
    public abstract class PushNotificationManager
    {
        /// <summary>
        /// Holds handlers that arrive before initialization; it is not locked, so enqueueing and
        /// draining are expected on one thread.
        /// </summary>
        private readonly Queue<Action> eventQueue = new();

        /// <summary>
        /// Gets a value indicating whether initialization has been finished.
        /// </summary>
        public bool Initialized { get; private set; }


        /// <summary>
        /// Initalizes the <see cref="PushNotificationManager"/>.
        /// Needed, since when notification arrives, (it seems like) the UI is likely not loaded for a while, and handling of notification would throw exception. So manager first 
        /// waits for initialization. Events which occur before initialization, get queued and are called after initialization.
        /// </summary>
        public void Initalize()
        {
            MobileLogger.Instance.LogInfo($"{nameof(PushNotificationManager)} at {nameof(Initalize)}: Initalizing {nameof(PushNotificationManager)} started. Notifications in queue: {eventQueue?.Count}");
            // Set before draining, so a handler that raises another notification while draining
            // runs it at once instead of queuing it behind the rest.
            Initialized = true;
            InvokeQueueActions();
            MobileLogger.Instance.LogInfo($"{nameof(PushNotificationManager)} at {nameof(Initalize)}: Initalizing {nameof(PushNotificationManager)} finished.");
        }

        /// <summary>
        /// Handles the notification, before or after initialization has been completed.
        /// </summary>
        /// <typeparam name="T">Notification event arguments type.</typeparam>
        /// <param name="eventHandler">Handler method to call.</param>
        /// <param name="e">Event arguments.</param>
        protected void HandleNotification<T>(Action<T> eventHandler, T e)
        {
            // Initialized is read without a lock; an event arriving on another thread during
            // initialization could be queued after the drain and never run.
            if (Initialized)
            {
                eventHandler(e);
            }
            else
            {
                // The closure captures the arguments, so queued handlers run later with the values
                // as they were received.
                eventQueue.Enqueue(() =>
                {
                    eventHandler(e);
                });
            }
        }

        /// <summary>
        /// Called when notification is received.
        /// </summary>
        /// <param name="pushEventInfo">Push event information.</param>
        public abstract void OnNotificationReceived(PushNotificationPayloadInfo pushEventInfo);

        /// <summary>
        /// Called when notification is opened.
        /// </summary>
        /// <param name="pushEventInfo">Push event information.</param>
        public abstract void OnNotificationOpened(PushNotificationPayloadInfo pushEventInfo);

        /// <summary>
        /// Invokes the stored action queue.
        /// </summary>
        private void InvokeQueueActions()
        {
            while (eventQueue.Count > 0)
            {
                // Runs in arrival order; an exception from one handler stops the drain and leaves
                // the rest queued.
                eventQueue.Dequeue()?.Invoke();
            }
        }
    }
}
