/*
 * Computes three badge counters for the passenger app from two server calls and exposes them as
 * bindable properties. RefreshCountersAsync resolves the order API service, adds up the
 * pending-ride lists into a notification count and the unpaid rides into a debit count, then reads
 * the lost luggage count. All three properties are assigned at the end. Each setter passes its
 * value through SetProperty and then notifies the boolean flag derived from it. The two server
 * calls are guarded separately, so one failing leaves its counter at zero while the other is still
 * applied.
 */
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Managers
{
    /// <summary>
    /// Manages badge counters shown in the view
    /// </summary>
    public class BadgeManager: ObservableObject
    {
        private int _notificationCount;
        private int _debitCount;
        private int _lostLuggageCount;

        /// <summary>
        /// Refreshes badge counters
        /// </summary>
        public async Task RefreshCountersAsync()
        {
            try
            {
                MobileLogger.Instance.LogInfo("BadgeManager at RefreshCountersAsync: Refreshing badge counters");

                // The service is resolved from the IOC resolver on every refresh rather than held
                // in a field.
                var _customerOrderApiService = Resolver.Resolve<CustomerOrderAPIService>();

                // Locals start at zero. If a call throws or its response is rejected, zero is
                // assigned at the end, which clears that badge instead of keeping the previous
                // value.
                int lostLuggageCount = 0;

                ///Refresh notification and debit counters
                int notificationCount = 0;
                int debitCount = 0;

                try
                {
                    MobileLogger.Instance.LogInfo("BadgeManager at RefreshCountersAsync: Getting pending payments.");

                    GetPendingRidesAPIResponse result = await _customerOrderApiService.GetPendingRides();
                    // Only responses the handler accepts add to the counters. A rejected response
                    // leaves both counts at zero.
                    if (APIResponseHandler.HandleApiResponseWithoutUserDialog(result))
                    {
                        // Each list is checked for null separately, and a null list adds nothing.
                        // For example, two awaited fare modifications and one ride share
                        // invitation, with the other lists null, give a notificationCount of 3.
                        if (result.AwaitedFareModifications != null)
                        {
                            notificationCount += result.AwaitedFareModifications.Count;
                        }

                        if (result.AwaitedRideShares != null)
                        {
                            notificationCount += result.AwaitedRideShares.Count;
                        }

                        if (result.DeletedRideFareModifications != null)
                        {
                            notificationCount += result.DeletedRideFareModifications.Count;
                        }

                        if (result.DriverFareModifications != null)
                        {
                            notificationCount += result.DriverFareModifications.Count;
                        }

                        if (result.RideShareInvitations != null)
                        {
                            notificationCount += result.RideShareInvitations.Count;
                        }

                        // Unpaid rides go into the debit counter, not the notification counter.
                        if (result.UnpaidRides != null)
                        {
                            debitCount += result.UnpaidRides.Count;
                        }
                    }

                    // This is logged whenever the call returns without throwing, even if the
                    // handler rejected the response.
                    MobileLogger.Instance.LogInfo("BadgeManager at RefreshCountersAsync: Getting pending payments succeeded.");
                }
                catch (Exception ex)
                {
                    MobileLogger.Instance.LogException(ex, "BadgeManager at RefreshCountersAsync: Exception occured when getting pending rides");
                }

                ///Refresh Lost Luggage counter
                try
                {
                    MobileLogger.Instance.LogInfo("BadgeManager at RefreshCountersAsync: Getting active lost luggage cases from server started");

                    GetLostLuggageCasesAPIResponse result = await _customerOrderApiService.GetLostLuggageCases();
                    if (APIResponseHandler.HandleApiResponseWithoutUserDialog(result))
                    {
                        // The count is read as a number from the response rather than derived from
                        // a list length.
                        lostLuggageCount = result.LostLuggageCount;
                    }

                    MobileLogger.Instance.LogInfo("BadgeManager at RefreshCountersAsync: Getting active lost luggage cases from server finished");
                }
                catch (Exception ex)
                {
                    MobileLogger.Instance.LogException(ex, "BadgeManager at RefreshCountersAsync: Could not get lost luggage cases from server, exception occured");
                }

                // Properties are set only after both calls have finished, so bound views never see
                // a count from one call mixed with stale data from an unfinished call.
                DebitCount = debitCount;
                NotificationCount = notificationCount;
                LostLuggageCount = lostLuggageCount;

                // These flags are notified again here, in addition to the notifications the
                // setters raise.
                this.NotifyPropertyChanged(() => IsInDebit);
                this.NotifyPropertyChanged(() => HasNotification);
            }
            catch (Exception ex)
            {
                // Any exception, including one from resolving the service or setting properties,
                // is logged here rather than passed to the caller.
                MobileLogger.Instance.LogException(ex, "BadgeManager at RefreshCountersAsync: Exception occured on refreshing badge counters");
            }
        }

        /// <summary>
        /// Number of notifications that are awaited to be seen or answered by the user
        /// </summary>
        public int NotificationCount
        {
            get
            {
                return _notificationCount;
            }
            set
            {
                SetProperty(ref _notificationCount, value);
                // HasNotification is derived from this count, so it is notified after the count is
                // stored.
                this.NotifyPropertyChanged(() => HasNotification);
            }
        }

        /// <summary>
        /// Is there at least one notification to be answered
        /// </summary>
        public bool HasNotification
        {
            get
            {
                // Uses >= 1, so zero or a negative count means no notification.
                return NotificationCount >= 1;
            }
        }

        /// <summary>
        /// Rides that customer has not paid yet
        /// </summary>
        public int DebitCount
        {
            get
            {
                return _debitCount;
            }
            set
            {
                SetProperty(ref _debitCount, value);
                // IsInDebit depends on this value and is notified after it is stored.
                this.NotifyPropertyChanged(() => IsInDebit);
            }
        }

        /// <summary>
        /// Is customer in debit state i.e. has unpaid rides
        /// </summary>
        public bool IsInDebit
        {
            get
            {
                // Uses >= 1, so zero or a negative count means no debit.
                return DebitCount >= 1;
            }
        }

        /// <summary>
        /// Number of active lost luggage cases
        /// </summary>
        public int LostLuggageCount
        {
            get
            {
                return _lostLuggageCount;
            }
            set
            {
                SetProperty(ref _lostLuggageCount, value);
                // HasLostLuggage depends on this value and is notified after it is stored.
                this.NotifyPropertyChanged(() => HasLostLuggage);
            }
        }

        /// <summary>
        /// Has customer at least one active lost luggage case
        /// </summary>
        public bool HasLostLuggage
        {
            get
            {
                // Uses >= 1, so zero or a negative count from the server shows no lost luggage
                // badge.
                return LostLuggageCount >= 1;
            }
        }
    }
}
