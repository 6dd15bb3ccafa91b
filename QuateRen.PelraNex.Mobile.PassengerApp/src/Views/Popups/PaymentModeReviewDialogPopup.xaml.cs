/*
 * Shows a list of payment modes as a popup, lets the user mark one by tapping it, and on the
 * select button reports the choice through OnResult before closing. The constructor wraps the
 * given list in a bindable observable collection, and the page is its own binding context. Each
 * tap clears IsSelected on every item before setting the tapped one, so taps leave a single item
 * selected.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using Mopups.Pages;
using Mopups.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls.Shapes;
using static Microsoft.Maui.ApplicationModel.Permissions;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views.Popups;

public partial class PaymentModeReviewDialogPopup : PopupPage
{
    List<PaymentModeItem> paymentModes;
    /// <summary>
    /// Passed back unchanged as the first OnResult argument.
    /// </summary>
    Guid _identifier;
    public event Action<Guid, object, PaymentModeItem> OnResult;

    public ObservableCollection<PaymentModeItem> AvailablePaymentModes
    {
        get => (ObservableCollection<PaymentModeItem>)GetValue(AvailablePaymentModesProperty);
        set => SetValue(AvailablePaymentModesProperty, value);
    }

    public static readonly BindableProperty AvailablePaymentModesProperty =
        BindableProperty.Create(nameof(AvailablePaymentModes),
                                typeof(ObservableCollection<PaymentModeItem>),
                                typeof(PaymentModeReviewDialogPopup), null, BindingMode.TwoWay);



    public PaymentModeReviewDialogPopup(Guid identifier, List<PaymentModeItem> paymentModes)
    {
        InitializeComponent();
        // XAML bindings resolve against this page's properties, such as AvailablePaymentModes.
        BindingContext = this;

        _identifier = identifier;
        this.paymentModes = paymentModes;
        AvailablePaymentModes = new ObservableCollection<PaymentModeItem>(this.paymentModes);

    }

    private void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        // Get the tapped payment mode item
        var tappedItem = e.Parameter as PaymentModeItem;
        // A tap without a PaymentModeItem parameter leaves the selection as it was.
        if (tappedItem == null)
        {
            return;
        }

        // Set the selected payment mode
        foreach (var mode in AvailablePaymentModes)
        {
            mode.IsSelected = false;
        }

        tappedItem.IsSelected = true;
    }

    private void SelectButton_Clicked(object sender, EventArgs e)
    {
        // If nothing was selected, handlers receive null as the item.
        var selectedPaymentItem = AvailablePaymentModes.FirstOrDefault(z => z.IsSelected);
        OnResult?.Invoke(_identifier, this, selectedPaymentItem);
        // Not awaited, so OnResult has already run before the popup closes.
        MopupService.Instance.PopAsync(true);
    }
}
