/*
 * A ride-bound chat manager that loads the chat history for one ride from the technical API and
 * hands it to the base class as previous messages. The ride chat path and the lost-luggage chat
 * path follow the same steps. Each calls the API, checks the response without showing a dialog,
 * maps each server record into a ChatMessage from the caller's point of view, and stores the list
 * ordered by send time. Each returns a GetChatMessagesResult whose Success reports whether the
 * response was accepted and mapped without an exception.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Services;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.ServiceData.DTOs.Chat;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace QuateRen.PelraNex.Mobile.Common.Chat
{
    public abstract class ChatManagerCommon : ChatManagerBase
    {
        protected readonly TechnicalAPIService _technicalAPIService;
        protected readonly long _rideId;

        /// <summary>
        /// Private so that every instance carries a ride id.
        /// </summary>
        private ChatManagerCommon()
        { }

        public ChatManagerCommon(long rideId)
        {
            _rideId = rideId;
            // Resolved once; both refresh methods call through it.
            _technicalAPIService = Resolver.Resolve<TechnicalAPIService>();
        }

        public virtual async Task<GetChatMessagesResult> RefreshRideChatMessagesAsync(bool asDriver)
        {
            // Starts as a failure; only an accepted API response switches it to true.
            GetChatMessagesResult result = new GetChatMessagesResult() { Success = false };
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(ChatManagerBase)} at {nameof(RefreshRideChatMessagesAsync)}: Getting previous chat messages for ride with rideId: {_rideId}.");

                GetRideChatHistoryAPIResponse apiResponse = await this._technicalAPIService?.GetRideChatHistoryAsync(_rideId);
                // When the response is rejected, Success stays false and the stored messages are
                // left as they were.
                if (apiResponse.HandleApiResponseWithoutUserDialog())
                {
                    // Set before mapping, so an exception while mapping lands in the catch, which
                    // sets it back to false.
                    result.Success = true;

                    if (apiResponse.ChatMessages == null || apiResponse.ChatMessages.Count == 0)
                    {
                        MobileLogger.Instance.LogInfo($"GetChatMessagesResult at RefreshRideChatMessagesAsync: No previous message got back from server.");
                        // An empty or missing list still counts as success. It clears the stored
                        // history, which raises the update event with an empty array.
                        this.SetPreviousMessages(null);
                        return result;
                    }

                    MobileLogger.Instance.LogInfo($"{nameof(ChatManagerBase)} at {nameof(RefreshRideChatMessagesAsync)}: Previous messages count got back from server: '{apiResponse.ChatMessages?.Count}'.");
                    List<ChatMessage> previousChatMessages = new List<ChatMessage>();
                    // Sorted here by SentTime; the storage manager sorts again by TimeStamp, which
                    // is set from the same value.
                    foreach (ChatMessageInfo msg in apiResponse.ChatMessages.OrderBy(z => z.SentTime))
                    {
                        // Server messages are already delivered, so each is marked
                        // IsSentSuccessfully and keeps its server MessageId. Direction, sender and
                        // target are derived from asDriver and IsDriverToCustomer through the base
                        // helpers.
                        previousChatMessages.Add(
                            new ChatMessage()
                            {
                                Direction = this.GetMessageDirection(asDriver, msg.IsDriverToCustomer),
                                Text = msg.MessageContent,
                                TimeStamp = msg.SentTime,
                                IsSentSuccessfully = true,
                                RideId = msg.RideId,
                                MessageId = msg.MessageId,
                                SenderId = this.GetSenderId(msg.IsDriverToCustomer, msg.CustomerId, msg.DriverId),
                                TargetId = this.GetTargetId(msg.IsDriverToCustomer, msg.CustomerId, msg.DriverId)
                            }
                        );
                    }

                    SetPreviousMessages(previousChatMessages);
                }
            }
            catch (Exception ex)
            {
                // Any exception inside the try is logged and reported as Success false instead of
                // being rethrown.
                MobileLogger.Instance.LogException(ex, "Could not load chat history");
                result.Success = false;
            }
            return result;
        }

        /// <summary>
        /// Same flow as RefreshRideChatMessagesAsync, but reads the lost-luggage history for the
        /// same ride id.
        /// </summary>
        public virtual async Task<GetChatMessagesResult> RefreshLostLuggageChatHistoryAsync(bool asDriver)
        {
            GetChatMessagesResult result = new GetChatMessagesResult() { Success = false };
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(ChatManagerBase)} at {nameof(RefreshLostLuggageChatHistoryAsync)}: Getting previous chat messages for lost luggage with rideId: {_rideId}.");

                GetRideChatHistoryAPIResponse apiResponse = await this._technicalAPIService.GetLostLuggageChatHistoryAsync(_rideId);
                // A rejected response keeps Success false and leaves the stored messages
                // unchanged.
                if (apiResponse.HandleApiResponseWithoutUserDialog())
                {
                    result.Success = true;

                    if (apiResponse.ChatMessages == null || apiResponse.ChatMessages.Count == 0)
                    {
                        MobileLogger.Instance.LogInfo($"GetChatMessagesResult at RefreshLostLuggageChatHistoryAsync: No previous message got back from server.");
                        // An empty history counts as success and clears the stored messages.
                        this.SetPreviousMessages(null);
                        return result;
                    }

                    MobileLogger.Instance.LogInfo($"{nameof(ChatManagerBase)} at {nameof(RefreshLostLuggageChatHistoryAsync)}: Previous messages count got back from server: '{apiResponse.ChatMessages?.Count}'.");
                    List<ChatMessage> previousChatMessages = new List<ChatMessage>();
                    foreach (ChatMessageInfo msg in apiResponse.ChatMessages.OrderBy(z => z.SentTime))
                    {
                        previousChatMessages.Add(
                            new ChatMessage()
                            {
                                Direction = this.GetMessageDirection(asDriver, msg.IsDriverToCustomer),
                                Text = msg.MessageContent,
                                TimeStamp = msg.SentTime,
                                IsSentSuccessfully = true,
                                RideId = msg.RideId,
                                MessageId = msg.MessageId,
                                SenderId = this.GetSenderId(msg.IsDriverToCustomer, msg.CustomerId, msg.DriverId),
                                TargetId = this.GetTargetId(msg.IsDriverToCustomer, msg.CustomerId, msg.DriverId)
                            }
                        );
                    }

                    SetPreviousMessages(previousChatMessages);
                }
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, "Could not load lost luggage chat history");
                result.Success = false;
            }
            return result;
        }
    }
}
