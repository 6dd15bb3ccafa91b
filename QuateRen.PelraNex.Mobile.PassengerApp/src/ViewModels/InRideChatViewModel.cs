/*
 * Backs the in-ride chat screen between a passenger and the ride's driver. Initialize hands it the
 * chat manager, driver id, ride id and driver name, attaches the event handlers and starts a
 * history refresh whose result comes back through OnPreviousMessagesUpdated and replaces the
 * displayed list. Composed, received and opened messages all go through one add routine, which
 * skips duplicate MessageIds under a lock and publishes a fresh collection. A send confirmation
 * marks the matching displayed item as sent. Handlers are attached on Initialize and on appearing
 * and detached on disappearing, and Initialize must run first because attaching them dereferences
 * the chat manager.
 */
using QuateRen.PelraNex.Mobile.Common.Chat;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    public class InRideChatViewModel : ViewModel
    {
        private string _chatComposerMessage;
        private string _driverFirstName;
        private Command? _backButtonPressedCommand;
        /// <summary>
        /// Starts empty, so the view can bind before history arrives. The add routine and the
        /// history handler replace it rather than only editing it in place.
        /// </summary>
        private ObservableCollection<ChatMessage> _displayableChatMessages = new ObservableCollection<ChatMessage>();
        /// <summary>
        /// Shared by AddChatMessageToDisplayedChatMessages and
        /// PassengerChatManager_OnPreviousMessagesUpdated, so an add and a full history replace
        /// cannot interleave on the collection.
        /// </summary>
        private readonly object _displayableChatMessagesLock = new object();
        private Command? _sendMessageCommand;
        private PassengerChatManager _passengerChatManager;
        /// <summary>
        /// Nullable because a ride may have no driver yet. Sending needs a value, and without one
        /// the send path throws into its own catch and shows an error.
        /// </summary>
        private long? _driverId;
        private long _rideId;

        public ObservableCollection<ChatMessage> DisplayableChatMessages
        {
            get
            {
                return _displayableChatMessages;
            }
            set
            {
                SetProperty(ref _displayableChatMessages, value);
            }
        }


        public string ChatComposerMessage
        {
            get
            {
                return _chatComposerMessage;
            }
            set
            {
                SetProperty(ref _chatComposerMessage, value);
            }
        }

        public string DriverFirstName
        {
            get
            {
                return _driverFirstName;
            }
            set
            {
                SetProperty(ref _driverFirstName, value);
            }
        }


        /// <summary>
        /// Created on first access and then reused, so every binding gets the same Command
        /// instance.
        /// </summary>
        public Command BackButtonPressedCommand =>
        _backButtonPressedCommand ??= new Command(() => CloseModal());

        /// <summary>
        /// The lambda discards the Task returned by SendComposedChatMessageToDriver, so any failure
        /// must be handled inside that method, which it does with its own catch.
        /// </summary>
        public Command SendMessageCommand =>
        _sendMessageCommand ??= new Command(() => SendComposedChatMessageToDriver());

        public InRideChatViewModel()
        {
        }

        /// <summary>
        /// Should be called every time, before pushing into the navigation stack!
        /// </summary>
        public void Initialize(PassengerChatManager passengerChatManager, long? driverId, long rideId, string driverFirstName)
        {
            this.DriverFirstName = driverFirstName;
            _passengerChatManager = passengerChatManager;
            _driverId = driverId;
            _rideId = rideId;

            // The refresh is not awaited. Earlier messages arrive through
            // OnPreviousMessagesUpdated, so the handlers are attached before it starts and a
            // history that comes back before the view appears is not missed.
            // This continuation only reports a failed or empty result.
            SubscribeEvents();
            // The false argument is passed straight to the manager. The continuation only checks
            // Success, and a null result or Success == false shows the communication error alert.
            _passengerChatManager.RefreshRideChatMessagesAsync(false)
                .ContinueWith(x =>
                {
                    if (x == null ||
                        x.Result == null ||
                        x.Result.Success == false)
                    {
                        DialogHelper.DisplayAlertDialog(
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(TranslationConstants.CustomerGeneralCommunicationErrorTitle),
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(TranslationConstants.OrderProcessTrackerViewModelCouldNotGetPreviousChatMessages),
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(TranslationConstants.OK));
                    }
                });
        }

        public override void OnViewAppearing()
        {
            base.OnViewAppearing();
            // SubscribeEvents detaches first, so running it both here and in Initialize leaves
            // exactly one copy of each handler attached.
            SubscribeEvents();
        }

        public override void OnViewDisappearing()
        {
            base.OnViewDisappearing();
            UnsubscribeEvents();
        }

        private void SubscribeEvents()
        {
            // Removing a handler that was never added does nothing for C# events, so this keeps
            // repeated subscribe calls from stacking duplicate handlers.
            UnsubscribeEvents();
            CustomerRideLogic.TextMessageRecieved += CustomerRideLogic_TextMessageRecieved;
            CustomerRideLogic.TextMessageOpened += CustomerRideLogic_TextMessageOpened;
            // Unlike UnsubscribeEvents this does not check for null, so calling it before
            // Initialize has set _passengerChatManager throws.
            _passengerChatManager.OnMessageSent += PassengerChatManager_OnMessageSent;
            _passengerChatManager.OnPreviousMessagesUpdated += PassengerChatManager_OnPreviousMessagesUpdated;
        }

        private void UnsubscribeEvents()
        {
            CustomerRideLogic.TextMessageRecieved -= CustomerRideLogic_TextMessageRecieved;
            CustomerRideLogic.TextMessageOpened -= CustomerRideLogic_TextMessageOpened;
            // Guards the case where the view disappears before Initialize has supplied a manager.
            // The static CustomerRideLogic events above need no such check.
            if (_passengerChatManager != null)
            {
                _passengerChatManager.OnMessageSent -= PassengerChatManager_OnMessageSent;
                _passengerChatManager.OnPreviousMessagesUpdated -= PassengerChatManager_OnPreviousMessagesUpdated;
            }
        }

        private async Task SendComposedChatMessageToDriver()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(SendComposedChatMessageToDriver)}: Sending message to driver: '{ChatComposerMessage}'");

                // Checked before the empty-text check, so with no driver the user sees the
                // send-failure alert even when the composer is blank.
                if (_driverId == null)
                {
                    throw new Exception($"Could not send Text message to Driver, because the _driverId was null! Maybe no driver on ride, ord driverId not set?");
                }

                // Empty or whitespace-only text, such as "   ", shows an alert and returns without
                // clearing the composer, so the user can keep editing.
                if (string.IsNullOrWhiteSpace(ChatComposerMessage))
                {
                    DialogHelper.DisplayAlertDialog(
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(TranslationConstants.ErrorMessageTitleUnableToSendChatMessage),
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(TranslationConstants.ErrorMessageOnEmptyChatMessage),
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(TranslationConstants.OK));
                    return;
                }

                // The manager creates the message, and its MessageId is what the duplicate check
                // and the sent confirmation later match on.
                var chatMessage = _passengerChatManager.Create();

                chatMessage.Text = this.ChatComposerMessage;
                chatMessage.TargetId = _driverId.Value;
                chatMessage.RideId = _rideId;
                // The message is shown before Send is called, so when OnMessageSent fires,
                // PassengerChatManager_OnMessageSent can find it by MessageId and mark it sent.
                AddChatMessageToDisplayedChatMessages(chatMessage);

                _passengerChatManager.Send(chatMessage);
                // Cleared only after Send returns without throwing. If anything above throws, the
                // text stays in the composer and is included in the logged error.
                this.ChatComposerMessage = null;
            }
            catch (Exception exc)
            {
                MobileLogger.Instance.LogException(exc, $"{nameof(OrderProcessTrackerViewModel)} at {nameof(SendComposedChatMessageToDriver)}: Could not send Chat message to the driver: Message: {ChatComposerMessage}, DriverID: {_driverId}");

                DialogHelper.DisplayAlertDialog(
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(TranslationConstants.ErrorMessageTitleUnableToSendChatMessage),
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(TranslationConstants.ErrorMessageOnSendChatMessage),
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(TranslationConstants.OK));
            }
        }

        private void AddChatMessageToDisplayedChatMessages(ChatMessage chatMessage)
        {
            try
            {
                if (chatMessage == null)
                {
                    return;
                }
                if (DisplayableChatMessages == null)
                {
                    return;
                }

                lock (_displayableChatMessagesLock)
                {
                    // Duplicates are matched by MessageId. For example, with displayed ids 5 and
                    // 7, an incoming 7 is only logged, while an incoming 9 is appended and the
                    // collection grows to three.
                    if (!DisplayableChatMessages.Any(dcm => dcm.MessageId == chatMessage.MessageId))
                    {
                        DisplayableChatMessages.Add(chatMessage);
                        // Assigning a new collection through the property setter passes a new
                        // reference to SetProperty, on top of the Add notification the old
                        // instance already raised.
                        DisplayableChatMessages = new ObservableCollection<ChatMessage>(DisplayableChatMessages);
                        // Other listeners get each newly added message under the
                        // "ChatMessageAdded" key. Duplicates never reach them because this call
                        // sits inside the not-contained branch.
                        MessagingCenter.Send<InRideChatViewModel, ChatMessage>(this, "ChatMessageAdded", chatMessage);
                    }
                    else
                    {
                        MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(AddChatMessageToDisplayedChatMessages)}: Chat message with {nameof(ChatMessage.MessageId)}={chatMessage.MessageId} has not been added to the collection because it is already contained.");
                    }
                }
            }
            catch (Exception exc)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(exc,
                    $"{nameof(OrderProcessTrackerViewModel)} at {nameof(AddChatMessageToDisplayedChatMessages)}: Could not add chat message to the displayed messages, exception occured",
                    TranslationConstants.LostLuggageViewModelCouldNotAddChatMessage);
            }
        }

        /// <summary>
        /// Event fires for previous messages after opening ride screen.
        /// </summary>
        private void PassengerChatManager_OnPreviousMessagesUpdated(ChatMessage[] e)
        {
            // A null array becomes an empty list, so a null history clears the display instead of
            // throwing.
            var tempDisplayableChatMessages = e?.ToList() ?? new List<ChatMessage>();

            lock (_displayableChatMessagesLock)
            {
                // The whole list is replaced, so any message added before the history arrived
                // stays only if the history also contains it.
                DisplayableChatMessages = new ObservableCollection<ChatMessage>(tempDisplayableChatMessages);
            }
        }

        /// <summary>
        /// Marks the displayed chat message as sent successfully.
        /// </summary>
        private void PassengerChatManager_OnMessageSent(ChatMessage e)
        {
            if (e == null)
            {
                return;
            }

            // This lookup reads the collection without taking the lock. If the collection is null,
            // or the confirmed message is not displayed, the method returns without changing
            // anything.
            var originalChatMessage = DisplayableChatMessages?.FirstOrDefault(x => x.MessageId == e.MessageId);

            if (originalChatMessage == null)
            {
                return;
            }
            // The displayed item is updated in place and the collection itself is not replaced.
            originalChatMessage.IsSentSuccessfully = true;
        }

        /// <summary>
        /// Handles a received text message.
        /// </summary>
        /// <param name="chatMessage"></param>
        private void CustomerRideLogic_TextMessageRecieved(ChatMessage chatMessage)
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(CustomerRideLogic_TextMessageRecieved)}: Method entered.");
                // Received and opened messages share the add routine, so a message that raises
                // both events is still shown only once because of the MessageId check.
                AddChatMessageToDisplayedChatMessages(chatMessage);
            }
            catch (Exception exc)
            {
                // The add routine catches its own exceptions, so this catch mainly covers the
                // logging call above. It reads chatMessage.MessageId, which assumes chatMessage is
                // not null.
                MobileLogger.Instance.LogException(exc, $"Handling recieving chat message has failed. {nameof(ChatMessage.MessageId)}={chatMessage.MessageId}");
            }

            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(CustomerRideLogic_TextMessageRecieved)}: Method exited.");
        }

        /// <summary>
        /// Handles an opened text message.
        /// </summary>
        /// <param name="chatMessage"></param>
        private void CustomerRideLogic_TextMessageOpened(ChatMessage chatMessage)
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(CustomerRideLogic_TextMessageOpened)}: Method entered.");
                // Same path as a received message, so opening a message that is already displayed
                // only logs the duplicate.
                AddChatMessageToDisplayedChatMessages(chatMessage);
            }
            catch (Exception exc)
            {
                MobileLogger.Instance.LogException(exc, $"Handling opening chat message has failed. {nameof(ChatMessage.MessageId)}={chatMessage.MessageId}");
            }

            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(CustomerRideLogic_TextMessageOpened)}: Method exited.");
        }

        public void CloseModal()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(InRideChatViewModel)} at {nameof(CloseModal)}: Closing modal");
                // If Navigation is null, nothing is popped and the modal stays open.
                Navigation?.PopModalAsync();
            }
            catch (Exception exc)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(exc,
                    $"{nameof(InRideChatViewModel)} at {nameof(CloseModal)}: " + "Exception occured at closing InRideChatViewModel modal.",
                    TranslationConstants.ErrorClose);
            }
        }
    }
}
