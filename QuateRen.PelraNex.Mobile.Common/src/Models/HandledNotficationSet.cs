/*
 * Coordinates the two ways a notification id can be processed, handling its content and showing it
 * in the notification bar. Handle and DisplayNotification both register an unseen id with a new
 * bar id and return CanFullyHandle to that first caller. Later calls get a state that tells them
 * what already happened. All dictionary access runs under one lock, and old entries are pruned
 * only when a new id is added to a large set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuateRen.PelraNex.Mobile.Common.Cache;
using QuateRen.PelraNex.Mobile.Common.Entities;

namespace QuateRen.PelraNex.Mobile.Common.Models
{
    /// <summary>
    /// Stores whether a notification with an Id was already handled.
    /// </summary>
    public class HandledNotficationSet<TNotificationId>
    {
        private TimeSpan DeletableNotificationInterval => TimeSpan.FromHours(2);

        /// <summary>
        /// There is no need for notification handling registry if the number of notifications is below this.
        /// </summary>
        private const int MinNotificationCountForDeletion = 128;
        private object _notificationsLock;
        private readonly Dictionary<TNotificationId, NotificationHandlingRegistry> _notifications;
        private readonly PreferenceCacheBase _preferences;

        public HandledNotficationSet()
        {
            _notificationsLock = new object();
            _notifications = new Dictionary<TNotificationId, NotificationHandlingRegistry>();
            _preferences = new PreferenceCacheBase();
        }

        /// <summary>
        /// Example for id 9, Display then Handle: Display gets CanFullyHandle and stores
        /// NotificationDisplayed. Handle then stores Handled and returns NotificationDisplayed, and
        /// any further Handle returns the stored Handled entry.
        /// </summary>
        public NotificationHandlingRegistry Handle(TNotificationId notificationId)
        {
            lock (_notificationsLock)
            {
                if (!_notifications.TryGetValue(notificationId, out NotificationHandlingRegistry registryToUpdate))
                {
                    DeleteUnnecessaryNotifications();

                    var createdRegistry = new NotificationHandlingRegistry(
                        _preferences.GenerateNextNotificationId(), DateTime.Now, NotificationHandlingState.Handled);
                    _notifications.Add(notificationId, createdRegistry);
                    // The caller receives CanFullyHandle while the stored state is Handled, so
                    // only this first call is told to do the full work.
                    return new NotificationHandlingRegistry(
                        createdRegistry.NotificationBarId, createdRegistry.HandlingStarted,
                        NotificationHandlingState.CanFullyHandle);
                }

                if (registryToUpdate.State == NotificationHandlingState.NotificationDisplayed)
                {
                    // Bar id and start time are kept, so expiry still counts from the first time
                    // the id was seen.
                    _notifications[notificationId] = new NotificationHandlingRegistry(
                        registryToUpdate.NotificationBarId, registryToUpdate.HandlingStarted,
                        NotificationHandlingState.Handled);
                    return new NotificationHandlingRegistry(
                        registryToUpdate.NotificationBarId, registryToUpdate.HandlingStarted,
                        NotificationHandlingState.NotificationDisplayed);
                }

                return registryToUpdate;
            }
        }

        /// <summary>
        /// A repeat call returns the stored entry unchanged: NotificationDisplayed after an earlier
        /// display, Handled after an earlier Handle.
        /// </summary>
        public NotificationHandlingRegistry DisplayNotification(TNotificationId notificationId)
        {
            lock (_notificationsLock)
            {
                if (!_notifications.TryGetValue(notificationId, out NotificationHandlingRegistry registryToUpdate))
                {
                    DeleteUnnecessaryNotifications();

                    var createdRegistry = new NotificationHandlingRegistry(
                        _preferences.GenerateNextNotificationId(), DateTime.Now, NotificationHandlingState.NotificationDisplayed);
                    _notifications.Add(notificationId, createdRegistry);
                    return new NotificationHandlingRegistry(
                        createdRegistry.NotificationBarId, createdRegistry.HandlingStarted,
                        NotificationHandlingState.CanFullyHandle);
                }

                return registryToUpdate;
            }
        }

        /// <summary>
        /// Runs, with the lock held, only on the first sighting of an id. Example: 130 entries, 10
        /// of them started over two hours ago, leave 120, and the new id makes 121. Below 128
        /// entries nothing is removed, however old the entries are.
        /// </summary>
        private void DeleteUnnecessaryNotifications()
        {
            if (_notifications.Count < MinNotificationCountForDeletion)
            {
                return;
            }

            var keysOfExpiredNotifications = _notifications.Where(kv => kv.Value.HandlingStarted.Add(DeletableNotificationInterval) < DateTime.Now).Select(kv => kv.Key).ToArray();

            foreach (var key in keysOfExpiredNotifications)
            {
                _notifications.Remove(key);
            }
        }
    }
}
