/*
 * View model contract for a lost luggage chat tied to a ride. Initalize supplies the ride and case
 * ids, optional driver and customer ids, and a callback for closing. Messages live in an
 * observable collection, SignalR connect, disconnect and refresh calls maintain the chat, and
 * commands cover sending, closing the case and going back.
 */
using QuateRen.PelraNex.Mobile.Common.Chat;
using Microsoft.Maui.Controls;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace QuateRen.PelraNex.Mobile.Common.ViewModels
{
    public interface ILostLuggageViewModel
    {
        long RideId { get; set; }

        long LostLuggageId { get; set; }

        long? DriverId { get; set; }

        long? CustomerId { get; set; }

        string MessageText { get; set; }

        bool CanSendMessage { get; set; }

        ObservableCollection<ChatMessage> Messages { get; set; }

        Command SendMessageCommand { get; }

        Command CloseCaseCommand { get; }

        Command BackButtonPressedCommand { get; }

        void CloseModal();

        void Initalize(long rideId, long lostLuggageId, long? driverId, long? customerId, Action closedCallbackAction);

        void AddChatMessageToDisplayedChatMessages(ChatMessage chatMessage);

        Task ConnectSignalR();

        void DisconnectSignalR();

        Task RefreshChatListAsync();

        void SendMessage();

        Task CloseCase();


    }
}
