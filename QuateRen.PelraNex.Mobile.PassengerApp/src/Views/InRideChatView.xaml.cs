/*
 * In-ride chat screen that, on Android, resizes the window for the soft keyboard and scrolls the
 * message list to each message the view model announces.
 */
using QuateRen.PelraNex.Mobile.Common.Chat;
using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
using Microsoft.Maui.Controls;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class InRideChatView : ViewBase
{
    public InRideChatView()
    {
        InitializeComponent();

        // Deferred through the dispatcher; if no activity or window exists, the null-conditional
        // calls skip the change.
        Application.Current.Dispatcher.Dispatch(() =>
        {
            Microsoft.Maui.ApplicationModel.Platform.CurrentActivity?.Window?.SetSoftInputMode(Android.Views.SoftInput.AdjustResize);
        });

        // Only "ChatMessageAdded" messages sent with an InRideChatViewModel as sender reach this
        // handler.
        MessagingCenter.Subscribe<InRideChatViewModel, ChatMessage>(this, "ChatMessageAdded", (vm, chatMessage) => { OnChatMessageAdded(chatMessage); });
    }

    void OnChatMessageAdded(ChatMessage chatMessage)
    {
        // Runs on the view's dispatcher so the list is touched on the UI thread; false disables
        // scroll animation.
        this.Dispatcher.Dispatch(() =>
        {
            messageList.ScrollTo(chatMessage, position: ScrollToPosition.MakeVisible, false);
        });
    }
}
