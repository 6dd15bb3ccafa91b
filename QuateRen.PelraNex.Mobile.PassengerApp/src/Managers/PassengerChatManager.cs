/*
 * Sends a ride's pending passenger chat messages to the driver through the passenger SignalR
 * manager. SendMessages picks the unsent messages for the ride id given at construction and sends
 * them one at a time in timestamp order. Each success raises the sent event, and each failure is
 * logged without stopping the loop.
 */
using QuateRen.PelraNex.Mobile.Common.Chat;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Managers
{
    public class PassengerChatManager : ChatManagerCommon
    {
        private readonly PassengerSingalRManager _passengerSingalRManager;

        public PassengerChatManager(long rideId) : base(rideId)
        {
            // The SignalR manager is resolved once from the container and reused for every send.
            _passengerSingalRManager = Resolver.Resolve<PassengerSingalRManager>();
        } //End of constructor

        /// <summary>
        /// Sends at most 20 messages per call, oldest first. For example, with 25 unsent messages
        /// for this ride, one call tries only the 20 earliest by TimeStamp.
        /// </summary>
        protected override async Task SendMessages()
        {
            //Collect not-sent messages for this RideId
            var unsentMessages = GetChatMessagesToSend()?
                .Where(x => x.RideId == _rideId && x.IsSentSuccessfully == false)?
                .OrderBy(x => x.TimeStamp)?
                .Skip(0)?
                .Take(20)?
                .ToList();

            if (unsentMessages == null || unsentMessages.Count < 1) return;

            //Try to send every message
            foreach (var message in unsentMessages)
            {
                if (message == null) continue;

                bool statusOK = false;
                try
                {
                    statusOK = await _passengerSingalRManager.SendTextMessageToDriver(
                        message.TargetId,
                        _rideId,
                        message.Text);
                }
                catch (Exception ex)
                {
                    MobileLogger.Instance.LogException(ex, "Could not send message through SignalR, exception occured");
                    statusOK = false;
                } //End of try-catch

                // A false return and a caught exception both count as failure here, and the
                // failure is logged with the driver id, ride id and text.
                if (statusOK)
                {
                    FireOnMessageSent(message);
                }
                else
                {
                    MobileLogger.Instance.LogDebug(
                        "CHAT",
                        $"Could not send message to driver. DriverId: {message.TargetId} | RideId: {_rideId} | Message: {message.Text}");
                } // End of if-else
            } // End of foreach-loop 
        } // End of method
    } // End of ChatManager
} // End of namespace
