using QuateRen.PelraNex.Mobile.Common.Chat;
using QuateRen.PelraNex.Mobile.Common.Communication;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Managers
{
    /// <summary>
    /// Represents the an instance of a SignalR manger, which handles the communication between the server and client, like sending and recieving messages
    /// </summary>
    public class PassengerSingalRManager
    {
        #region Fields

        /// <summary>
        /// Resolved once in the constructor; every connect, subscribe and send goes through this
        /// single instance.
        /// </summary>
        private readonly SignalRCommunicator _signalRCommunicatorInstance;

        #endregion

        #region Properties

        public bool IsInitalized { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor of the PassengerSignalRManger
        /// </summary>
        public PassengerSingalRManager()
        {
            _signalRCommunicatorInstance = Resolver.Resolve<SignalRCommunicator>();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Initalizes a given signalR manager instance
        /// </summary>
        /// <param name="bearerToken">The bearer token for the connection</param>
        /// <param name="deviceId">The id of the device</param>
        /// <param name="customerId">The id of the customer</param>
        /// <exception cref="InvalidOperationException">This occurs, when the manager was already initalized</exception>
        [SuppressMessage("Style", "IDE0305:Simplify collection initialization", Justification = "Select for codeanalysis")]
        [SuppressMessage("Style", "IDE0028:Simplify collection initialization", Justification = "Select for codeanalysis")]
        public void Initalize(string bearerToken, string deviceId, string customerId)
        {
            // The bearer token is masked in the log line, while the device and customer ids are
            // written in plain text.
            MobileLogger.Instance.LogInfo($"{nameof(PassengerSingalRManager)} at {nameof(Initalize)}: Initalizing started. {nameof(bearerToken)}: '***', {nameof(deviceId)}: '{deviceId}', {nameof(customerId)}: '{customerId}'");

            // IsInitalized is never set to true in this class, so this guard does not throw on a
            // second call; the communicator then receives its headers again.
            if (IsInitalized)
            {
                throw new InvalidOperationException($"{nameof(PassengerSingalRManager)} at {nameof(Initalize)}: Already initalized.");
            }

            // Create a list for the headers
            var headers = new (string Name, string Value)[3];

            // Add headers
            headers[0] = ("Authorization", $"Bearer {bearerToken}");
            // These headers travel with the connection itself, which is why the send methods below
            // pass only the ride-related values.
            headers[1] = ("DeviceId", deviceId);
            headers[2] = ("CustomerId", customerId);

            _signalRCommunicatorInstance.Initialize(headers);

            MobileLogger.Instance.LogInfo($"{nameof(PassengerSingalRManager)} at {nameof(Initalize)}: {nameof(PassengerSingalRManager)} successfully initalized.");
        }

        #region Connection

        /// <summary>
        /// Connects to signalR and starts listening to the given events
        /// </summary>
        /// <returns></returns>
        public async Task Connect()
        {
            // Check, if the connection is not yet hotstablished
            if (!_signalRCommunicatorInstance.IsConnected)
            {
                // Handlers are registered only after the connection is open and only when it was
                // not already connected, so a second Connect call while connected never subscribes
                // twice. Registrations left from a failed start are removed first.
                _signalRCommunicatorInstance.UnsubscribeFromAllEvents();
                await _signalRCommunicatorInstance.Connect();

                // Each handler's type parameters must match the argument count and order the
                // server sends for that event name; a mismatch stops the callback from being bound
                // to the payload.
                _signalRCommunicatorInstance.Subscribe<long, long, long, string>("TextMessageFromDriver", OnTextMessageReceivedFromDriver);
                _signalRCommunicatorInstance.Subscribe<long, int, long?, string>("RideDelayed", OnRideDelayReceivedMessageReceived);
                _signalRCommunicatorInstance.Subscribe<long, long, string, long?, string>("DriverArrived", OnDriverArrivedMessageReceived);
                _signalRCommunicatorInstance.Subscribe<long>("PaymentRefused", OnPaymentRefusedMessageReceived);
                _signalRCommunicatorInstance.Subscribe<long, string, string>("RateSetChangedNotificationToCustomer", OnRateSetChangedNotificationToCustomerMessageRecieved);
            }
        }

        /// <summary>
        /// Disconnects from signalR and stops listening to the given events
        /// </summary>
        /// <returns></returns>
        public async Task Disconnect()
        {
            // Handlers are removed before the connection closes, so that no event arriving during
            // shutdown reaches the ride logic; a later Connect registers them again.
            _signalRCommunicatorInstance.UnsubscribeFromAllEvents();
            await _signalRCommunicatorInstance.Disconnect();
        }

        #endregion

        #region Actions

        /// <summary>
        /// Sends the message to the driver with the given driver Id and the ride Id always to the backend, where the backend appends the CustomerId and sends the chat message
        /// </summary>
        /// <param name="driverId">The id of the driver the customer wants to send the text message to</param>
        /// <param name="rideId">The id of the ride, the message belongs to.</param>
        /// <param name="message">The message that should be sent to the customer.</param>
        /// <returns>True: The message was sucessfully sent, False: It was not delivered to the server correctly</returns>
        public Task<bool> SendTextMessageToDriver(long driverId, long rideId, string message)
        {
            // The customer id is not passed here; it comes from the CustomerId header set in
            // Initalize. The result reports only whether the server accepted the call.
            return _signalRCommunicatorInstance.Send("SendTextMessageToDriver", driverId, rideId, message);
        }

        #endregion

        #endregion

        #region Event handlers

        /// <summary>
        /// This method handles the OnDriverArrived Online notification, which should be sent to the customer from a SignalR connection at the specified methodname.
        /// </summary>
        private void OnDriverArrivedMessageReceived(long rideId, long driverId, string plateNumber, long? messageId, string messageText)
        {
            // Every handler catches and logs its own exceptions, so a failure in the ride logic
            // never escapes into the SignalR callback.
            try
            {
                // The arrival is handled first, and the optional chat message is added only when
                // the server supplies a message id; the text on its own is never shown without
                // one.
                MobileLogger.Instance.LogInfo($"{nameof(PassengerSingalRManager)} at {nameof(OnDriverArrivedMessageReceived)}: Driver arrived message received from SingalR. {nameof(rideId)}: {rideId}, {nameof(driverId)}: {driverId}.");

                // Let the ride logic handle this request
                CustomerRideLogic.HandleDriverArrived(rideId, driverId, plateNumber, false);

                // Check, If message id is not null 
                if (messageId.HasValue)
                {
                    // Let the message be handled by the customer ride logic as a text message to make it show up in the ride chat
                    CustomerRideLogic.RecieveTextMessage(new ChatMessage { MessageId = messageId.Value, RideId = rideId, Direction = ChatMessageDirection.Incoming, Text = messageText, TimeStamp = DateTime.Now, SenderId = driverId });
                }
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, $"{nameof(PassengerSingalRManager)} at {nameof(OnDriverArrivedMessageReceived)}: Exception occured.");
            }
        }

        /// <summary>
        /// This method handles the RideDelayed Online notification, which should be sent to the customer from a SignalR connection at the specified methodname.
        /// </summary>
        private void OnRideDelayReceivedMessageReceived(long rideId, int delayInMinutes, long? messageId, string messageText)
        {
            try
            {
                // Unlike the arrival handler, the chat message created for a delay sets no
                // SenderId.
                MobileLogger.Instance.LogInfo($"{nameof(PassengerSingalRManager)} at {nameof(OnRideDelayReceivedMessageReceived)}: Ride delay message received from SingalR. {nameof(rideId)}: {rideId}, {nameof(delayInMinutes)}: {delayInMinutes}.");

                // Let the ride logic handle this request
                CustomerRideLogic.HandleRideDelayReceived(rideId, delayInMinutes, false);

                // Check, If message id is not null 
                if (messageId.HasValue)
                {
                    // Let the message be handled by the customer ride logic as a text message to make it show up in the ride chat
                    CustomerRideLogic.RecieveTextMessage(new ChatMessage { MessageId = messageId.Value, RideId = rideId, Text = messageText, Direction = ChatMessageDirection.Incoming, TimeStamp = DateTime.Now });
                }
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, $"{nameof(PassengerSingalRManager)} at {nameof(OnRideDelayReceivedMessageReceived)}: Exception occured.");
            }
        }

        /// <summary>
        /// This method handles the TextMessageFromDriver Online notification, which should be sent to the customer from a SignalR connection at the specified methodname.
        /// </summary>
        private void OnTextMessageReceivedFromDriver(long driverId, long rideId, long messageId, string message)
        {
            try
            {
                // The full message text is written to the log, not just its id.
                MobileLogger.Instance.LogInfo($"{nameof(PassengerSingalRManager)} at {nameof(OnTextMessageReceivedFromDriver)}: Text message from driver message received from SingalR. {nameof(driverId)}: {driverId}, {nameof(message)}: {message}.");

                // Let the customer ride logic handle the message
                CustomerRideLogic.RecieveTextMessage(new ChatMessage { MessageId = messageId, RideId = rideId, Text = message, Direction = ChatMessageDirection.Incoming, TimeStamp = DateTime.Now });
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, $"{nameof(PassengerSingalRManager)} at {nameof(OnTextMessageReceivedFromDriver)}: Exception occured.");
            }
        }

        /// <summary>
        /// This method handles the PaymentRefused Online notification, which should be sent to the customer from a SignalR connection at the specified methodname.
        /// </summary>
        private void OnPaymentRefusedMessageReceived(long rideFinancialTransactionId)
        {
            try
            {
                // The transaction id is only logged; HandlePaymentRefused receives no arguments.
                MobileLogger.Instance.LogInfo($"{nameof(PassengerSingalRManager)} at {nameof(OnPaymentRefusedMessageReceived)}: Payment refused message received from SingalR. {nameof(rideFinancialTransactionId)}: {rideFinancialTransactionId}.");

                // Let the customer ride logic handle the request
                CustomerRideLogic.HandlePaymentRefused();
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, $"{nameof(PassengerSingalRManager)} at {nameof(OnPaymentRefusedMessageReceived)}: Exception occured.");
            }
        }

        /// <summary>
        /// This method handles the RateSetChangedNotificationToCustomer Online notification, which should be sent to the customer from a SignalR connection at the specified methodname.
        /// </summary>
        private void OnRateSetChangedNotificationToCustomerMessageRecieved(long rideId, string rateSetChangeId, string message)
        {
            try
            {
                // The change id is a string and is forwarded to the ride logic unchanged along
                // with the message.
                MobileLogger.Instance.LogInfo($"{nameof(PassengerSingalRManager)} at {nameof(OnRateSetChangedNotificationToCustomerMessageRecieved)}: Rate set changed message received from SingalR. {nameof(rideId)}: {rideId}, {nameof(rateSetChangeId)}: {rateSetChangeId}, {nameof(message)}={message}");

                // Let the customer handle the request
                CustomerRideLogic.HandleRateSetChanged(rideId, rateSetChangeId, message);
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, $"{nameof(PassengerSingalRManager)} at {nameof(OnRateSetChangedNotificationToCustomerMessageRecieved)}: Exception occured.");
            }
        }

        #endregion
    }
}
