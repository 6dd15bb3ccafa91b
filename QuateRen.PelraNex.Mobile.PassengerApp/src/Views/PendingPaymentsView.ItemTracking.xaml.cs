/*
 * Lists pending payments and lets the user open a details popup for one payment at a time. Tapping
 * records the chosen payment, and a view-model flag marks that a payment is being viewed. Each
 * time the view model's Items are replaced, the view drops its handlers on the old items and
 * attaches them to the new ones. Any item change is then matched by ride serial number and pushed
 * into the open popup. Handlers are attached in OnAppearing and removed in OnDisappearing.
 */
namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;
using System.ComponentModel;
using Common.Views;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using QuateRen.PelraNex.Mobile.Common.Models;
using QuateRen.PelraNex.Mobile.PassengerApp.Configuration;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide;
using Mopups.Pages;

/// <summary>
/// View for browsing and responding to pending payments
/// </summary>
public partial class PendingPaymentsView : ViewBase
{
    /// <summary>
    /// Assigned only when the navigation root supplies a view model; otherwise it stays null.
    /// </summary>
    private readonly PendingPaymentsViewModel viewModel;
    /// <summary>
    /// Payment whose details popup was opened; it gates further taps and item updates.
    /// </summary>
    private PendingRideModel? lastSelectedPayment;
    private PaymentDetailsView? paymentDetailsView;
    private CancelPaymentView? cancelPaymentView;
    /// <summary>
    /// Holds the exact items that got handlers, so they can be detached after Items points to a new
    /// collection.
    /// </summary>
    private List<PendingRideModel> subscribedItems = [];
    
    /// <summary>
    /// Initializes a new instance of the <see cref="PendingPaymentsView"/> class.
    /// </summary>
    /// <param name="root">The root group navigation view model.</param>
    public PendingPaymentsView(RideGroupNavigationViewModel root)
        : base(root)
    {
        InitializeComponent();
        this.BindingContext = base.rideGroupNavigation.PendingPaymentsViewModel;
        if (this.rideGroupNavigation.PendingPaymentsViewModel != null)
        {
            this.viewModel = this.rideGroupNavigation.PendingPaymentsViewModel;
            // Loading runs on a thread-pool thread, so the constructor returns without waiting for
            // the payments.
            Task.Run(() => this.viewModel.GetPaymentsCommand.Execute(null));
        }
    }


    private async void AllPaymentsContainerListView_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        if (e.Item is PendingRideModel Item)
        {
            // First tap opens a popup, tapping the same payment again runs the navigation command,
            // and a different payment only shows a toast.
            if (lastSelectedPayment == null)
            {
                lastSelectedPayment = Item;
                paymentDetailsView = new PaymentDetailsView(base.rideGroupNavigation, Item);
                await this.rideGroupNavigation.Navigation.PushPopupAsync(paymentDetailsView);
                // This flag keeps lastSelectedPayment across Items refreshes and enables
                // forwarding of item updates.
                this.rideGroupNavigation.PendingPaymentsViewModel.IsViewingCancelPayment = true;
            }
            else if (lastSelectedPayment == Item)
            {
                await viewModel.NavigateToPaymentDetailsViewCommand.ExecuteAsync(Item);
                this.rideGroupNavigation.PendingPaymentsViewModel.IsViewingCancelPayment = true;
            }
            else
            {
                CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
                CancellationToken cancellationToken = cancellationTokenSource.Token;
                var text = Toast.Make("Please view only one Payment at a time",
                    ToastDuration.Short, 22);
                await text.Show(cancellationToken);
            }
        }

        ((ListView)sender).SelectedItem = null;
    }

    /// <summary>
    /// Attaches the view-model handler on every appearance; OnDisappearing detaches it so the
    /// handlers stay paired.
    /// </summary>
    protected override void OnAppearing()
    {
        base.OnAppearing();
        this.rideGroupNavigation.PendingPaymentsViewModel.PropertyChanged += OnViewModelPropertyChanged;
        // Payments are reloaded on reappearance only when RefreshChange is set.
        if(this.rideGroupNavigation.PendingPaymentsViewModel.RefreshChange)
            this.rideGroupNavigation.PendingPaymentsViewModel.GetPaymentsCommand.Execute(null);
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        // Item handlers are detached first, so hidden pages do not keep reacting to item changes.
        UnsubscribeFromItemChanges();
        if(this.rideGroupNavigation.PendingPaymentsViewModel != null)
            this.rideGroupNavigation.PendingPaymentsViewModel.PropertyChanged -= OnViewModelPropertyChanged;
    }

    private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
    {
        if (args.PropertyName == nameof(PendingPaymentsViewModel.Items))
        {
            // Without an open popup, the old selection is cleared so the next tap counts as a
            // first tap.
            if (!viewModel.IsViewingCancelPayment)
                lastSelectedPayment = null;
            // Unsubscribe from old items and subscribe to new ones
            UnsubscribeFromItemChanges();
            SubscribeToItemChanges();
                
        }
    }
    
    private void SubscribeToItemChanges()
    {
        // Only items implementing INotifyPropertyChanged get a handler and are recorded.
        subscribedItems.Clear();
        foreach (var item in viewModel.Items)
            if (item is INotifyPropertyChanged notifyItem)
            {
                notifyItem.PropertyChanged += OnItemPropertyChanged;
                subscribedItems.Add(item);
            }
    }
    
    private void UnsubscribeFromItemChanges()
    {
        foreach (var item in subscribedItems)
            if (item is INotifyPropertyChanged notifyItem)
                notifyItem.PropertyChanged -= OnItemPropertyChanged;
        subscribedItems.Clear();
    }
    
    /// <summary>
    /// Fires for any property of any subscribed item, not only the selected one.
    /// </summary>
    private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs args)
    {
        if(this.rideGroupNavigation.PendingPaymentsViewModel.IsViewingCancelPayment == true)
            if (lastSelectedPayment != null)
            {
                // The selection is found again by RideSerialNumber, because the refreshed list may
                // hold new objects for the same ride.
                if (viewModel.Items.Count > 0 && viewModel.Items.Any(item => item.RideSerialNumber == lastSelectedPayment.RideSerialNumber))
                {
                    var updatedPayment = viewModel.Items
                        .FirstOrDefault(item => item.RideSerialNumber == lastSelectedPayment.RideSerialNumber);
                    if (updatedPayment != null)
                    {
                        // The returned task is discarded, so this handler does not wait for the
                        // popup update to finish.
                        _ = this.paymentDetailsView?.UpdateFromViewModel(updatedPayment);
                    }
                }

            }
    }
}
