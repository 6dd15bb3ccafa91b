/*
 * Runs the chat screen for one lost-luggage case tied to a ride, and lets the passenger close that
 * case. Initalize stores the ride, case, driver and customer ids, creates a PassengerChatManager
 * for the ride and hooks its events. It then starts loading the chat history and connecting
 * SignalR, in that order. Incoming messages from the static CustomerRideLogic events and the
 * passenger's own messages all pass through AddChatMessageToDisplayedChatMessages, which filters
 * duplicates and republishes Messages. Initalize must run before sending or refreshing, because
 * those calls use the chat manager it creates, and Unsubscribe releases the event handlers and
 * disposes that manager.
 */
using QuateRen.PelraNex.Mobile.Common.Chat;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Services;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.ServiceData.DTOs.LostLuggage;
using System.Collections.ObjectModel;
using System.Linq;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    public class LostLuggageViewModel : ViewModel, ILostLuggageViewModel
    {
        /// <summary>
        /// Static, so one lock is shared by every instance of this view model; it guards both the
        /// wholesale replacement of Messages from history and the append-and-replace in
        /// AddChatMessageToDisplayedChatMessages.
        /// </summary>
        private static readonly object _messagesLockObject = new object();

        #region > Private variables

        private Command _sendMessageCommand;
        private Command _closeCaseCommand;
        private Command _backButtonPressedCommand;


        private readonly PassengerSingalRManager _signalRManager;
        private readonly TechnicalAPIService _technicalAPIService;
        private readonly CustomerOrderAPIService _customerOrderAPIService;
        private readonly DeviceManager _deviceManager;
        private readonly PassengerAppPreferenceCache _passengerAppPreferenceCache;

        /// <summary>
        /// Created in Initalize and null before it, which is why Unsubscribe checks for null before
        /// detaching and disposing.
        /// </summary>
        private PassengerChatManager _chatManager;

        /// <summary>
        /// Invoked only after the close-case API call is reported successful, just before the modal
        /// is popped.
        /// </summary>
        private Action _closedCallbackAction;

        private long _rideId;
        private long _lostLuggageId;
        private long? _customerId;
        /// <summary>
        /// Sending requires a value here; when it is null, SendMessage shows a dialog and returns
        /// without creating a message.
        /// </summary>
        private long? _driverId;
        private string _messageText;

        /// <summary>
        /// Replaced with new collection instances rather than only mutated, so the SetProperty
        /// change notification on Messages reaches bindings.
        /// </summary>
        private ObservableCollection<ChatMessage> _messages = new ObservableCollection<ChatMessage>();

        /// <summary>
        /// Set true only when the SignalR connect completes without throwing, and false after a
        /// failed connect or a disconnect.
        /// </summary>
        private bool _canSendMessage;

        #endregion

        #region > Public properties


        public long RideId
        {
            get
            {
                return _rideId;
            }
            set
            {
                SetProperty(ref _rideId, value);
            }
        }

        public long LostLuggageId
        {
            get
            {
                return _lostLuggageId;
            }
            set
            {
                SetProperty(ref _lostLuggageId, value);
            }
        }


        public long? CustomerId
        {
            get
            {
                return _customerId;
            }
            set
            {
                SetProperty(ref _customerId, value);
            }
        }


        public long? DriverId
        {
            get
            {
                return _driverId;
            }
            set
            {
                SetProperty(ref _driverId, value);
            }
        }

        public string MessageText
        {
            get
            {
                return _messageText;
            }
            set
            {
                SetProperty(ref _messageText, value);
            }
        }

        public ObservableCollection<ChatMessage> Messages
        {
            get
            {
                return _messages;
            }
            set
            {
                SetProperty(ref _messages, value);
            }
        }

        public bool CanSendMessage
        {
            get
            {
                return _canSendMessage;
            }
            set
            {
                SetProperty(ref _canSendMessage, value);
            }
        }


        #endregion

        #region > Commands

        /// <summary>
        /// Created lazily on first read and the same instance is returned afterwards; the same
        /// pattern holds for the other two commands.
        /// </summary>
        public Command SendMessageCommand
        {
            get
            {
                return _sendMessageCommand ??
                    (_sendMessageCommand = new Command(() => SendMessage()));
            }
        }

        public Command CloseCaseCommand
        {
            get
            {
                return _closeCaseCommand ??
                    (_closeCaseCommand = new Command(() => CloseCase()));
            }
        }

        public Command BackButtonPressedCommand
        {
            get
            {
                return _backButtonPressedCommand ??
                    (_backButtonPressedCommand = new Command(() => CloseModal()));
            }
        }

        #endregion


        /// <summary>
        /// Only resolves services from the container; no connection is opened and no chat manager
        /// exists until Initalize is called.
        /// </summary>
        public LostLuggageViewModel()
        {
            _signalRManager = Resolver.Resolve<PassengerSingalRManager>();
            _technicalAPIService = Resolver.Resolve<TechnicalAPIService>();
            _customerOrderAPIService = Resolver.Resolve<CustomerOrderAPIService>();
            _passengerAppPreferenceCache = Resolver.Resolve<PassengerAppPreferenceCache>();
            _deviceManager = Resolver.Resolve<DeviceManager>();
        }

        /// <summary>
        /// The order matters: the chat manager's events are attached before the history refresh
        /// starts, so the history result reaches PassengerChatManager_OnPreviousMessagesUpdated.
        /// RefreshChatListAsync and ConnectSignalR are started without awaiting, so this method
        /// returns before either finishes.
        /// </summary>
        public void Initalize(long rideId, long lostLuggageId, long? driverId, long? customerId, Action closedCallbackAction)
        {
            MobileLogger.Instance.LogInfo($"{nameof(LostLuggageViewModel)} at {nameof(Initalize)}: Initalizing Lost luggage chat viewmodel with {nameof(lostLuggageId)}: {lostLuggageId}, {nameof(driverId)}: {driverId}, {nameof(customerId)}: {customerId}");

            RideId = rideId;
            LostLuggageId = lostLuggageId;
            CustomerId = customerId;
            DriverId = driverId;

            _closedCallbackAction = closedCallbackAction;

            // A new manager is created on each call, bound to the given ride id.
            _chatManager = new PassengerChatManager(rideId);

            _chatManager.OnMessageSent += PassengerChatManager_OnMessageSent;
            _chatManager.OnPreviousMessagesUpdated += PassengerChatManager_OnPreviousMessagesUpdated;

            RefreshChatListAsync();

            ConnectSignalR();
        }

        /// <summary>
        /// A null history array becomes an empty list, so it clears the displayed messages instead
        /// of throwing; a non-null array replaces the whole collection under the shared lock.
        /// </summary>
        private void PassengerChatManager_OnPreviousMessagesUpdated(ChatMessage[] e)
        {
            var chatMessages = e?.ToList() ?? new List<ChatMessage>();

            lock (_messagesLockObject)
            {
                Messages = new ObservableCollection<ChatMessage>(chatMessages);
            }
        }

        /// <summary>
        /// Marks the displayed message with the same MessageId as sent. A null message, or an id
        /// not present in Messages, is ignored without error.
        /// </summary>
        private void PassengerChatManager_OnMessageSent(ChatMessage e)
        {
            if (e == null)
            {
                return;
            }

            var matchingMessage = Messages?.FirstOrDefault(x => x.MessageId == e.MessageId);
            if (matchingMessage == null)
            {
                return;
            }

            matchingMessage.IsSentSuccessfully = true;
        }


        #region > Public methods

        /// <summary>
        /// Hooks the static CustomerRideLogic events; any exception is logged and not rethrown, so
        /// a failed subscribe leaves the screen without live incoming messages.
        /// </summary>
        public override void Subscribe()
        {
            try
            {
                base.Subscribe();

                CustomerRideLogic.TextMessageRecieved += CustomerRideLogic_TextMessageRecieved;
                CustomerRideLogic.TextMessageOpened += CustomerRideLogic_TextMessageOpened;
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, "LostLuggageViewModel at Subscribe: Could not subscribe, exception occured");
            }
        }

        /// <summary>
        /// Static events keep a reference to this instance until the handlers are removed, so the
        /// handlers are detached here along with the chat manager's, and the manager is disposed.
        /// </summary>
        public override void Unsubscribe()
        {
            try
            {
                base.Unsubscribe();

                if (_chatManager != null)
                {
                    _chatManager.OnMessageSent -= PassengerChatManager_OnMessageSent;
                    _chatManager.OnPreviousMessagesUpdated -= PassengerChatManager_OnPreviousMessagesUpdated;

                    _chatManager.Dispose();
                }

                CustomerRideLogic.TextMessageRecieved -= CustomerRideLogic_TextMessageRecieved;
                CustomerRideLogic.TextMessageOpened -= CustomerRideLogic_TextMessageOpened;
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, "LostLuggageViewModel at Unsubscribe: Could not Unsubscribe, exception occured");
            }
        }

        #endregion

        #region > Event handling

        /// <summary>
        /// Copies the payload into a new message forced to Incoming. Because of that, the MessageId
        /// duplicate check in AddChatMessageToDisplayedChatMessages applies; only Outgoing messages
        /// bypass it.
        /// </summary>
        private void CustomerRideLogic_TextMessageRecieved(ChatMessage chatMessage)
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(LostLuggageViewModel)} at {nameof(CustomerRideLogic_TextMessageRecieved)}: Method entered.");

                var localMessage = new ChatMessage
                {
                    Direction = ChatMessageDirection.Incoming,
                    MessageId = chatMessage.MessageId,
                    TimeStamp = chatMessage.TimeStamp,
                    Text = chatMessage.Text,
                    RideId = chatMessage.RideId,
                    SenderId = chatMessage.SenderId,
                    TargetId = chatMessage.TargetId
                };

                AddChatMessageToDisplayedChatMessages(localMessage);
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, $"Handling recieving chat message has failed. {nameof(chatMessage.MessageId)}={chatMessage.MessageId}");
            }

            MobileLogger.Instance.LogInfo($"{nameof(LostLuggageViewModel)} at {nameof(CustomerRideLogic_TextMessageRecieved)}: Method exited.");
        }

        /// <summary>
        /// Follows the same path as a received message. If the same MessageId was already shown on
        /// receipt, the duplicate check logs it and skips it.
        /// </summary>
        private void CustomerRideLogic_TextMessageOpened(ChatMessage chatMessage)
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(LostLuggageViewModel)} at {nameof(CustomerRideLogic_TextMessageOpened)}: Method entered.");

                var localMessage = new ChatMessage
                {
                    Direction = ChatMessageDirection.Incoming,
                    MessageId = chatMessage.MessageId,
                    TimeStamp = chatMessage.TimeStamp,
                    Text = chatMessage.Text,
                    RideId = chatMessage.RideId,
                    SenderId = chatMessage.SenderId,
                    TargetId = chatMessage.TargetId
                };

                AddChatMessageToDisplayedChatMessages(localMessage);
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, $"Handling opening chat message has failed. {nameof(chatMessage.MessageId)}={chatMessage.MessageId}");
            }

            MobileLogger.Instance.LogInfo($"{nameof(LostLuggageViewModel)} at {nameof(CustomerRideLogic_TextMessageOpened)}: Method exited.");
        }

        #endregion
         
        #region > Private methods

        /// <summary>
        /// Flow: ask for confirmation, lock the UI, call the close API with the customer-closed
        /// state, then let APIResponseHandler judge the response. Only a true result runs the
        /// callback and closes the modal. Declining the dialog skips all of this, but the finally
        /// block still unlocks the UI.
        /// </summary>
        public async Task CloseCase()
        {
            try
            {
                var isSureToClose = await DialogHelper.DisplayYesNoDialog(
                        title: TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LostLuggageViewModelCloseQuestionTitle"),
                        content: TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LostLuggageViewModelCloseQuestionContent"),
                        buttonYesText: TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LostLuggageViewModelCloseQuestionClose"),
                        buttonNoText: TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LostLuggageViewModelCloseQuestionEscape"));

                if (isSureToClose)
                {
                    await LockUserInterfaceAsync();

                    var closeResponse = await _customerOrderAPIService.CloseLostLuggage(LostLuggageId, LostLuggageCaseStateDTO.ClosedSuccessfullyByCustomer);
                    var closeCaseSuccessful = await APIResponseHandler.HandleApiResponse(closeResponse);

                    if (closeCaseSuccessful)
                    {
                        _closedCallbackAction?.Invoke();
                        CloseModal();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the dialog, the API call or the response handling ends here,
                // leaving the modal open and the case state unchanged on this side.
                CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                        $"{nameof(LostLuggageViewModel)} at {nameof(CloseCase)}: Exception occured at closing lost luggage case with id: {LostLuggageId}.",
                        "LostLuggageViewModelCouldNotCloseCase");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Disconnects SignalR before popping, so CanSendMessage is false by the time the modal
        /// closes. When Navigation is null, the pop is skipped but the disconnect still happens.
        /// </summary>
        public void CloseModal()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(LostLuggageViewModel)} at {nameof(CloseModal)}: Closing modal");
                DisconnectSignalR();
                Navigation?.PopModalAsync();
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(
                    ex,
                    $"{nameof(LostLuggageViewModel)} at {nameof(CloseModal)}: Exception occured at closing {nameof(LostLuggageViewModel)} modal.",
                    "ErrorClose");
            }
        }

        /// <summary>
        /// Checks only the outcome of the history refresh and shows an alert on failure; it never
        /// writes to Messages itself.
        /// </summary>
        public async Task RefreshChatListAsync()
        {
            try
            {
                await _chatManager.RefreshLostLuggageChatHistoryAsync(false).ContinueWith(x =>
                {
                    // An alert is shown when the result is null or not successful. If the refresh
                    // task faulted, reading x.Result throws inside the continuation; awaiting the
                    // continuation rethrows that, and the catch below logs it without showing an
                    // alert.
                    if (x == null || x.Result == null || !x.Result.Success)
                    {
                        DialogHelper.DisplayAlertDialog(
                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("CustomerGeneralCommunicationErrorTitle"),
                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LostLuggageViewModelCouldNotLoadMessages"),
                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"));
                    }
                });
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, $"{nameof(LostLuggageViewModel)}:{nameof(RefreshChatListAsync)} exception occured");
            }
        }

        public async Task ConnectSignalR()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(LostLuggageViewModel)} at {nameof(ConnectSignalR)}: Connecting to SignalR started");

                // The manager is initialised with the cached bearer token, the device id and the
                // cached customer id as a string before connecting.
                _signalRManager.Initalize(_passengerAppPreferenceCache.CurrentBearerToken, _deviceManager.GetUniqueDeviceID(), _passengerAppPreferenceCache.CustomerID.ToString());
                await _signalRManager.Connect();
                // Reached only if Connect completes without throwing; otherwise the catch sets
                // this flag to false.
                CanSendMessage = true;

                MobileLogger.Instance.LogInfo($"{nameof(LostLuggageViewModel)} at {nameof(ConnectSignalR)}: Connecting to SignalR finished");
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(
                    ex,
                    $"{nameof(LostLuggageViewModel)} at {nameof(ConnectSignalR)}: Exception occured at Connecting to SignalR.",
                    "LostLuggageViewModelCouldNotInitalizeSignalRCommunication");

                CanSendMessage = false;
            }
        }

        public void DisconnectSignalR()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(LostLuggageViewModel)} at {nameof(DisconnectSignalR)}: Disconnecting from SignalR started");

                _signalRManager.Disconnect();
                CanSendMessage = false;

                MobileLogger.Instance.LogInfo($"{nameof(LostLuggageViewModel)} at {nameof(DisconnectSignalR)}: Disconnecting from SignalR finished");
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, $"{nameof(LostLuggageViewModel)} at {nameof(ConnectSignalR)}: Exception occured at disconnecting from SignalR.");
            }
        }

        /// <summary>
        /// Blank or whitespace-only text returns at once without showing a dialog. A missing
        /// DriverId shows an alert instead of sending. Exceptions are handled inside the method
        /// rather than propagated to the command.
        /// </summary>
        public async void SendMessage()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(MessageText))
                {
                    return;
                }

                if (!DriverId.HasValue)
                {
                    DialogHelper.DisplayAlertDialog(
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LostLuggageViewModelCouldNotSendMessageTitle"),
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LostLuggageViewModelCouldNotSendMessage"),
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LostLuggageViewModelCouldNotSendMessageConfirm"));

                    MobileLogger.Instance.LogInfo($"{nameof(LostLuggageViewModel)} at {nameof(SendMessage)}: Could not send message, may the signalR service has disconnected, or the DriverId has no value?");
                    return;
                }

                await LockUserInterfaceAsync();
                MobileLogger.Instance.LogInfo($"{nameof(LostLuggageViewModel)} at {nameof(SendMessage)}: Sending message with text: '{MessageText}', for LostLuggageCase with id: {LostLuggageId}");

                // The message is added to the display before Send, so it is already in Messages
                // when PassengerChatManager_OnMessageSent looks it up by MessageId to mark it
                // sent.
                var message = _chatManager.Create();
                message.Text = MessageText;
                message.RideId = RideId;
                message.TargetId = DriverId.Value;

                AddChatMessageToDisplayedChatMessages(message);
                _chatManager.Send(message);

                // Cleared only after Send returns without throwing; on an exception the text stays
                // in the input and is included in the error log.
                MessageText = null;
                MobileLogger.Instance.LogInfo($"{nameof(LostLuggageViewModel)} at {nameof(SendMessage)}: Message sending sucessed");
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(
                      ex,
                      $"{nameof(LostLuggageViewModel)} at {nameof(SendMessage)}: Exception occured when sending message for LuggageCase with id: {LostLuggageId}. Text: '{MessageText}'",
                      "LostLuggageViewModelCouldNotSendMessageException");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// A message is added when no displayed message has its MessageId, or whenever it is
        /// Outgoing. For example, an incoming message with id 7 that is received and then opened is
        /// added once; the second copy is only logged. Each addition also broadcasts
        /// ChatMessageAdded through MessagingCenter with the message.
        /// </summary>
        public void AddChatMessageToDisplayedChatMessages(ChatMessage chatMessage)
        {
            try
            {
                lock (_messagesLockObject)
                {
                    if (!Messages.Any(dcm => dcm.MessageId == chatMessage.MessageId) || chatMessage.Direction == ChatMessageDirection.Outgoing)
                    {
                        Messages.Add(chatMessage);
                        // Copying into a new collection and assigning it to Messages raises the
                        // property change, so bindings refresh against the new instance.
                        Messages = new ObservableCollection<ChatMessage>(Messages);
                        MessagingCenter.Send<ILostLuggageViewModel, ChatMessage>(this, "ChatMessageAdded", chatMessage);
                    }
                    else
                    {
                        MobileLogger.Instance.LogInfo($"{nameof(LostLuggageViewModel)} at {nameof(AddChatMessageToDisplayedChatMessages)}: Chat message with {nameof(chatMessage.MessageId)}={chatMessage.MessageId} has not been added to the collection because it is already contained.");
                    }
                }
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(
                    ex,
                    $"{nameof(LostLuggageViewModel)} at {nameof(AddChatMessageToDisplayedChatMessages)}: Could not add chat message to the displayed messages, exception occured",
                    "LostLuggageViewModelCouldNotAddChatMessage");
            }
        }

        #endregion

        #region > Overrides

        /// <summary>
        /// Reloads the chat history when the app resumes; the refresh is started without awaiting,
        /// and a failure surfaces through its alert dialog.
        /// </summary>
        public override void OnApplicationResumed()
        {
            base.OnApplicationResumed();
            RefreshChatListAsync();
        }

        #endregion
    }
}
