/*
 * Keeps the chat list scrolled to new messages: the constructor subscribes to "ChatMessageAdded"
 * from ILostLuggageViewModel, and the handler scrolls messageList to show each added message.
 */
using QuateRen.PelraNex.Mobile.Common.Chat;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.Common.Views;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class LostLuggageChatView : ViewBase
{
    public LostLuggageChatView()
    {
        InitializeComponent();

        MessagingCenter.Subscribe<ILostLuggageViewModel, ChatMessage>(this, "ChatMessageAdded", (vm, chatMessage) =>
        {
            OnChatMessageAdded(chatMessage);
        });
    }

    private void OnChatMessageAdded(ChatMessage chatMessage)
    {
        // The scroll runs through the dispatcher so it happens on the UI thread, with animation
        // off.
        Dispatcher.Dispatch(() => messageList.ScrollTo(chatMessage, ScrollToPosition.MakeVisible, false));
    }
}
