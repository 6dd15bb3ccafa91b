/*
 * A static hub for passenger ride events. Chat messages, ride-share refreshes, unpaid-payment
 * starts and rate-set changes arrive through public methods, and each one logs and calls a private
 * Fire method that raises the matching static event. Two polling entry points take their inputs as
 * an object array and forward them to CustomerOrderAPIService. The driver-delay, driver-arrival
 * and payment-refused handlers query the API, prompt the user with translated dialogs, and send
 * the user's choice back to the API. A process-wide set of rate-set change ids makes each
 * non-blank change id raise RateSetChanged only once.
 */
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Chat;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.Mobile.PassengerApp.UIHelper;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiRequests;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Logic
{
    /// <summary>
    /// All members are static, so the events, their subscribers and the set of seen change ids are
    /// shared by every caller for the life of the process.
    /// </summary>
    public class CustomerRideLogic
    {
        #region Event Names

        /// <summary>
        /// Holds every non-blank rateSetChangeId handled so far and is never cleared here. It uses
        /// the default string comparer, so "Abc" and "abc" count as different ids.
        /// </summary>
        private static readonly HashSet<string> _rateSetChangeIds = new();
        /// <summary>
        /// Being static, these events keep their handlers referenced until each subscriber removes
        /// itself.
        /// </summary>
        public static event Action<ChatMessage> TextMessageRecieved;
        public static event Action<ChatMessage> TextMessageOpened;
        public static event Action RideShareRefreshed;
        public static event Action<long> UnpaidRidePaymentStarted;
        /// <summary>
        /// The arguments are the ride id and the message text. When the message reaches
        /// HandleRateSetChanged as null, it is filled from the "RateSetChanged_MessageBody"
        /// translation first.
        /// </summary>
        public static event Action<long, string> RateSetChanged;

        #endregion

        #region Fire Event

        /// <summary>
        /// Handlers run synchronously on the caller's thread, so an exception thrown by a
        /// subscriber propagates out through RecieveTextMessage.
        /// </summary>
        private static void FireTextMessageRecieved(ChatMessage textMessage)
        {
            MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(FireTextMessageRecieved)}: Method entered.");
            // With no subscribers, the method only writes its two log lines.
            if (TextMessageRecieved != null)
            {
                TextMessageRecieved(textMessage);
            }
            MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(FireTextMessageRecieved)}: Method finished.");
        }

        /// <summary>
        /// Raised only through OpenTextMessage, following the same synchronous pattern as the
        /// received-message event.
        /// </summary>
        private static void FireTextMessageOpened(ChatMessage textMessage)
        {
            MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(FireTextMessageOpened)}: Method entered.");
            if (TextMessageOpened != null)
            {
                TextMessageOpened(textMessage);
            }
            MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(FireTextMessageOpened)}: Method finished.");
        }

        /// <summary>
        /// Carries no payload; subscribers must fetch whatever ride-share data they need
        /// themselves.
        /// </summary>
        private static void FireRideShareRefreshed()
        {
            MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(FireRideShareRefreshed)}: Method entered.");
            if (RideShareRefreshed != null)
            {
                RideShareRefreshed();
            }
            MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(FireRideShareRefreshed)}: Method finished.");
        }

        /// <summary>
        /// Passes the financial transaction id through unchanged from
        /// HandleUnpaidRidePaymentStarted.
        /// </summary>
        private static void FireUnpaidRidePaymentStarted(long rideFinancialTransactionId)
        {
            MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(FireUnpaidRidePaymentStarted)}: Method entered.");
            if (UnpaidRidePaymentStarted != null)
            {
                UnpaidRidePaymentStarted(rideFinancialTransactionId);
            }
            MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(FireUnpaidRidePaymentStarted)}: Method finished.");
        }

        private static void FireRateSetChanged(long rideId, string message)
        {
            MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(FireRateSetChanged)}: Method entered");
            // The null-conditional invoke is equivalent to the explicit null checks in the other
            // Fire methods.
            RateSetChanged?.Invoke(rideId, message);
            MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(FireRateSetChanged)}: Method finished");
        }
        #endregion

        #region Static Methods

        /// <summary>
        /// Returns the raw PollRide result for a single ride. The array must hold exactly one
        /// element, and that element must be a boxed long.
        /// </summary>
        public static async Task<IPollFactoryResult> PollRideStateLogic(params object[] inputParameters)
        {
            //validity check
            if (inputParameters == null || inputParameters.Length != 1)
            {
                throw new ArgumentException($"Must contain 1 integer value", nameof(inputParameters));
            }
            // The `as long?` conversion only succeeds for a boxed long or null. For example, a
            // boxed int 5 yields null here and causes the ArgumentException below.
            var rideId = inputParameters[0] as long?;
            if (rideId == null)
            {
                throw new ArgumentException($"The first element of the parameter is not a valid integer number", nameof(inputParameters));
            }

            MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(PollRideStateLogic)} Polling ride with RideID: {rideId}");

            //resolve the service
            var resolver = Resolver.Resolve<CustomerOrderAPIService>();
            // A missing registration throws here instead of producing a NullReferenceException on
            // the PollRide call.
            if (resolver == null)
            {
                throw new InvalidOperationException($"{nameof(CustomerRideLogic)} at {nameof(PollRideStateLogic)}: Cannot resolve CustomerOrderAPIService from IOC container");

            }
            // The response is not passed through APIResponseHandler, so the caller must inspect
            // success and state itself.
            return await resolver.PollRide(rideId.Value);
        }

        /// <summary>
        /// Expects exactly three elements in the order address, ability id list, POI id. Only the
        /// count is validated here.
        /// </summary>
        public static async Task<IPollFactoryResult> PollOfferUpdates(params object[] parameters)
        {
            if (parameters == null || parameters.Length != 3)
            {
                throw new ArgumentException($"Parameters must contain addressFrom, abilityIds and fromPoiId value", nameof(parameters));

            }
            // An element of the wrong type becomes null rather than throwing. For example,
            // {address, null, 12L} sends a request with AbilityIds null and FromPOIId 12.
            var addressFrom = parameters[0] as Address;
            var abilityIds = parameters[1] as List<long>;
            var fromPoiId = parameters[2] as long?;

            var request = new GetOfferUpdatesAPIRequest
            {
                AddressFrom = addressFrom,
                AbilityIds = abilityIds,
                FromPOIId = fromPoiId,
            };
            // Because of ConfigureAwait(false), the continuation is not marshalled back to the
            // captured synchronization context.
            return await Resolver.Resolve<CustomerOrderAPIService>().GetOfferUpdatesAsync(request).ConfigureAwait(false);

        }

        /// <summary>
        /// Asks the user whether to accept the driver's reported delay, then calls AcceptRideDelay
        /// or RefuseRideDelay. Any exception is only logged and never shown to the user.
        /// </summary>
        public static async Task HandleRideDelayReceived(long rideId, int delayInMinutes, bool isPushNotification)
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(HandleRideDelayReceived)}: Handling Ride delay receive {nameof(rideId)}: {rideId}, {nameof(delayInMinutes)}: {delayInMinutes}");

                var _customerOrderApiService = Resolver.Resolve<CustomerOrderAPIService>();

                // A push can be opened long after it was sent, so the ride is re-polled first.
                // Only a ride still in Ordered or Accepted (driver on the way) state gets the delay
                // prompt.
                if (isPushNotification)
                {
                    MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(HandleRideDelayReceived)}: Handling started from pushnotification, getting ride state for {nameof(rideId)}: {rideId}.");
                    var pollDataResponse = await _customerOrderApiService.PollRide(rideId);
                    // If the poll response is not successful, the state check is skipped and the
                    // delay prompt is still shown.
                    if (APIResponseHandler.HandleApiResponseWithoutUserDialog(pollDataResponse))
                    {
                        var rideState = pollDataResponse.RideState;
                        if (rideState != RideStateDTO.Ordered && rideState != RideStateDTO.Accepted)
                        {
                            MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(HandleRideDelayReceived)}: Ride with {nameof(rideId)}: {rideId} was not in correct state. ({rideState})");
                            // The alert is called without await, and the method returns right
                            // after it, so no delay request is sent.
                            DialogHelper.DisplayAlertDialog(
                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PushNotifOpenRideNotInCorrectStateTitle"),
                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PushNotifOpenRideNotInCorrectStateContent"),
                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PushNotifOpenRideNotInCorrectStateOk"));
                            return;
                        }
                    }
                }

                // The "$minutes$" placeholder is replaced by the delay, so 7 becomes "7". This
                // dialog also receives a 30-second TimeSpan and a true flag, which the arrival
                // dialog does not.
                var answer = await DialogHelper.DisplayYesNoDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OrderTrackerViewModelDelayTitle"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationWithReplacedVariablesForCurrentCulture("OrderTrackerViewModelDelayBody",
                    new List<KeyValuePair<string, string>> { KeyValuePair.Create("$minutes$", delayInMinutes.ToString()) }),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("Yes"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("No"),
                    TimeSpan.FromSeconds(30),
                    true);

                // Only a true answer accepts the delay; every other outcome sends RefuseRideDelay.
                if (answer)
                {
                    MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(HandleRideDelayReceived)}: The user accepted the {delayInMinutes} minute delay for ride ({rideId})");
                    // The inner await completes the API call first, then its response is handed to
                    // HandleApiResponse.
                    await APIResponseHandler.HandleApiResponse(await _customerOrderApiService.AcceptRideDelay(rideId));
                }
                else
                {
                    MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(HandleRideDelayReceived)}:The user discarded the {delayInMinutes} minute delay for ride ({rideId})");
                    await APIResponseHandler.HandleApiResponse(await _customerOrderApiService.RefuseRideDelay(rideId));
                }
            }
            catch (Exception ex)
            {
                // Failures from polling, the dialog or either API call all end here.
                MobileLogger.Instance.LogException(ex,$"{nameof(CustomerRideLogic)} at {nameof(HandleRideDelayReceived)}: Exception occured on driver delay receive.");
            }

        }

        /// <summary>
        /// Offers to notify the driver that the customer is late once the driver reports arrival.
        /// The driverId is used only in log messages.
        /// </summary>
        public static async Task HandleDriverArrived(long rideId, long driverId, string plateNumber, bool isPushNotification)
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(HandleDriverArrived)}: Handling driver arrived receive {nameof(rideId)}: {rideId}, {nameof(driverId)}: {driverId}, {nameof(plateNumber)}: {plateNumber}");

                var _customerOrderApiService = Resolver.Resolve<CustomerOrderAPIService>();
                var preferenceCache = Resolver.Resolve<PassengerAppPreferenceCache>();

                if (isPushNotification)
                {
                    MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(HandleDriverArrived)}: Handling from pushnotification, getting ride state for {nameof(rideId)}: {rideId}.");
                    var pollDataResponse = await _customerOrderApiService.PollRide(rideId);
                    // As in the delay handler, an unsuccessful poll skips the state check and
                    // falls through to the prompt.
                    if (APIResponseHandler.HandleApiResponseWithoutUserDialog(pollDataResponse))
                    {
                        var rideState = pollDataResponse.RideState;
                        // Arrival can come before or during waiting, so Ordered, Accepted,
                        // WaitingForDriver and WaitingForCustomer are all accepted. Any other state
                        // means the ride has already moved on.
                        if (rideState != RideStateDTO.Ordered && rideState != RideStateDTO.Accepted && rideState != RideStateDTO.WaitingForDriver && rideState != RideStateDTO.WaitingForCustomer)
                        {
                            MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(HandleDriverArrived)}: Ride with {nameof(rideId)}: {rideId} was not in correct state. ({rideState})");
                            // Not awaited. The handler then returns without showing the
                            // late-message prompt.
                            DialogHelper.DisplayAlertDialog(
                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PushNotifOpenRideNotInCorrectStateTitle"),
                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PushNotifOpenRideNotInCorrectStateContent"),
                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PushNotifOpenRideNotInCorrectStateOk"));
                            return;
                        }
                    }
                }

                MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(HandleDriverArrived)}: The ride was not passed, displaying message send yes no dialog");

                // This template uses the "$$plateNumber$$" placeholder, with double dollar signs,
                // unlike "$minutes$" in the delay prompt. A null plateNumber is passed as-is into
                // the replacement pair.
                var answer = await DialogHelper.DisplayYesNoDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OrderTrackerViewModelDriverArrivedTitle"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationWithReplacedVariablesForCurrentCulture("OrderTrackerViewModelDriverArrivedBody",
                    new List<KeyValuePair<string, string>> { KeyValuePair.Create("$$plateNumber$$", plateNumber) }),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OrderTrackerViewModelDriverArrivedSendLateMessage"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OrderTrackerViewModelDriverArrivedSkipMessageSend"));

                // A yes sends CustomerLate. A no only logs and makes no API call.
                if (answer)
                {
                    MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(HandleDriverArrived)}: The user wants to send delay message, when driver arrived.");
                    await APIResponseHandler.HandleApiResponse(await _customerOrderApiService.CustomerLate(rideId));
                }
                else
                {
                    MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(HandleDriverArrived)}: The user skipped the delay message send on driver arrive.");
                }
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, $"{nameof(CustomerRideLogic)} at {nameof(HandleDriverArrived)}: Exception occured on driverArrived handling. {nameof(rideId)}: {rideId}, {nameof(driverId)}: {driverId}, {nameof(plateNumber)}: {plateNumber}.");
            }

        }

        /// <summary>
        /// Fetches the pending payment and, if one exists, shows the unpaid-ride dialog for it.
        /// </summary>
        public static async Task HandlePaymentRefused()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(HandlePaymentRefused)}: Handling payment refused event.");
                var apiResponse = await Resolver.Resolve<CustomerOrderAPIService>().GetPendingPayment();
                // Here the async HandleApiResponse is awaited and decides the branch, unlike the
                // push checks above, which use the variant without a user dialog.
                if (await APIResponseHandler.HandleApiResponse(apiResponse))
                {
                    if (apiResponse.PendingPayment != null)
                    {
                        MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(HandlePaymentRefused)}: There was an unpaid pending ride.");
                        // The dialog receives the whole PendingPayment object from the response.
                        PassengerDialogHelper.DisplayUnpaidRideDialog(apiResponse.PendingPayment);
                    }
                    else
                    {
                        MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(HandlePaymentRefused)}: There was no unpaid pending ride.");
                    }
                }
                else
                {
                    MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(HandlePaymentRefused)}: Could not get unpaid pending rides.");
                }
                // Logged on every path that does not throw, including when no pending payment
                // exists or the API call failed.
                MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(HandlePaymentRefused)}: Succeeded.");
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, errors here go to CommonRuntimeErrorHandler with the
                // "ErrorMessageOnGetPendingRides" key instead of only being logged.
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(CustomerRideLogic)} at {nameof(HandlePaymentRefused)}: Exception occured at getting unpaid rides.", "ErrorMessageOnGetPendingRides");
            }

        }

        /// <summary>
        /// Opens the order tracker for rideId unless a tracker is already the root view model, and
        /// only when the server reports that the user is in a ride.
        /// </summary>
        public static async Task StartOrderProcessTrackingIfNecessaryAsync(long rideId)
        {
            MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(StartOrderProcessTrackingIfNecessaryAsync)}: Method entered.");

            try
            {
                var currentRootVM = ViewModelNavigation.GetCurrentRootViewModel();
                // This check does not compare ride ids, so an open tracker for any ride prevents
                // navigation.
                if (currentRootVM is OrderProcessTrackerViewModel)
                {
                    MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(StartOrderProcessTrackingIfNecessaryAsync)}: OrderProcessTrackerViewModel is already active.");
                }
                else
                {
                    var apiResponse = await Resolver.Resolve<CustomerOrderAPIService>().GetRideInfos(rideId);
                    // Only Success and IsInRide are checked. A failed response is neither logged
                    // nor shown, and the method simply ends.
                    if (apiResponse.Success && apiResponse.IsInRide)
                    {
                        // The UI is blocked only on this path, but the finally block unblocks it
                        // on every path.
                        await DialogHelper.BlockUserInterfaceAsync();
                        // PushToRoot is not awaited, and nothing is pushed when Navigation is
                        // null. The tracker's InitializeAsync receives the same rideId.
                        currentRootVM.Navigation?.PushToRoot<OrderProcessTrackerViewModel>((vm, page) => vm.InitializeAsync(rideId));
                        currentRootVM = null;
                    }
                }
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex,$"{nameof(CustomerRideLogic)} at {nameof(StartOrderProcessTrackingIfNecessaryAsync)}: Exception occured, {nameof(rideId)}={rideId}");
            }
            finally
            {
                // Always runs, including when the UI was never blocked or when navigation threw.
                await DialogHelper.UnblockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Relays a chat message to the TextMessageRecieved subscribers. Nothing is stored or
        /// validated, so a null message is forwarded as-is.
        /// </summary>
        public static void RecieveTextMessage(ChatMessage textMessage)
        {
            MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(RecieveTextMessage)}: Method entered.");
            FireTextMessageRecieved(textMessage);
            MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(RecieveTextMessage)}: Method finished.");
        }

        /// <summary>
        /// Relays an opened chat message to the TextMessageOpened subscribers without storing it.
        /// </summary>
        public static void OpenTextMessage(ChatMessage textMessage)
        {
            MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(OpenTextMessage)}: Method entered.");
            FireTextMessageOpened(textMessage);
            MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(OpenTextMessage)}: Method finished.");
        }

        /// <summary>
        /// Signals subscribers that ride-share data should be refreshed. The method carries no data
        /// itself.
        /// </summary>
        public static void RefreshRideShare()
        {
            MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(RefreshRideShare)}: Method entered.");

            FireRideShareRefreshed();
            MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(RefreshRideShare)}: Method finished.");

        }

        /// <summary>
        /// Forwards the transaction id to the UnpaidRidePaymentStarted subscribers.
        /// </summary>
        public static void HandleUnpaidRidePaymentStarted(long rideFinancialTransactionId)
        {
            MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(HandleUnpaidRidePaymentStarted)}: Method entered.");

            FireUnpaidRidePaymentStarted(rideFinancialTransactionId);
            MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(HandleUnpaidRidePaymentStarted)}: Method finished.");

        }

        /// <summary>
        /// Raises RateSetChanged at most once per non-blank rateSetChangeId. For example, two calls
        /// with "abc" fire once and the second returns early. A null or blank id logs a warning and
        /// fires on every call.
        /// </summary>
        public static void HandleRateSetChanged(long rideId, string rateSetChangeId, string message)
        {
            MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(HandleRateSetChanged)}: Method entered: {nameof(rideId)}={rideId}, {nameof(rateSetChangeId)}={rateSetChangeId}");
            if (String.IsNullOrWhiteSpace(rateSetChangeId))
            {
                MobileLogger.Instance.LogWarning($"{nameof(CustomerRideLogic)} at {nameof(HandleRateSetChanged)}: rateSetChangeId is null, whitespace or empty.");
            }
            else
            {
                if (_rateSetChangeIds.Contains(rateSetChangeId))
                {
                    MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(HandleRateSetChanged)}: Rate set change with {nameof(rateSetChangeId)}={rateSetChangeId} has already been handled, returning.");
                    return;
                }
                // The id is recorded before the event fires, so it stays marked even if a
                // subscriber throws.
                _rateSetChangeIds.Add(rateSetChangeId);
            }
            //if the message is not set, we're getting it.
            message ??= TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("RateSetChanged_MessageBody");
            // Fires with the caller's message or the translated fallback, together with the
            // original rideId.
            FireRateSetChanged(rideId, message);

            MobileLogger.Instance.LogInfo($"{nameof(CustomerRideLogic)} at {nameof(HandleRateSetChanged)}: Method finished.");

        }
        #endregion
    }
}
