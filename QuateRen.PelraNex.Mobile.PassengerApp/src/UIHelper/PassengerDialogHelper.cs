/*
 * Shows passenger popups for ride rating, point-of-interest choice, payment mode review and unpaid
 * rides. The rating and POI dialogs go through a dialog wrapper that is disposed when the call
 * ends, while the payment and unpaid ride popups are pushed directly onto the Mopups stack. The
 * rating, POI and payment helpers log their dialog with a fresh Guid identifier. The rating and
 * unpaid ride helpers do nothing when a popup of their own type is already on the stack.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UserControls.BirdieDesign;
using QuateRen.PelraNex.Mobile.Common.Views.Popups;
using QuateRen.PelraNex.Mobile.PassengerApp.Views.Popups;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerSimplePay;
using QuateRen.PelraNex.ServiceData.DTOs.PointOfInterest;
using Mopups.Services;

namespace QuateRen.PelraNex.Mobile.PassengerApp.UIHelper;

public static class PassengerDialogHelper
{
    public static async Task<RatingResult?> DisplayRatingControl(long rideId, Func<int?, int?, Task<Dictionary<long, string>>?> getRatingFunction, Func<RatingResult, Task>? saveRatingToLocalDatabaseFunction)
    {
        // If MopupService.Instance or its stack is null, the check yields false and the rating
        // dialog is shown.
        if (MopupService.Instance?.PopupStack?.Any(popup=>popup is RatingPopup) ?? false)
        {
            //a Rating popup is already being displayed, do not display anything now..
            return null;
        }
        var identifier = Guid.NewGuid();
        MobileLogger.Instance.LogInfo($"{nameof(PassengerDialogHelper)} at {nameof(DisplayRatingControl)} is now displaying a RateDialogPopup. Identifier: {identifier.ToString()}");
        using (var dialogWrapper = new BirdieDesignDialogWrapper() as IDialogWrapper)
        {
            // The rating result goes to the optional save callback before it is returned, so local
            // storage finishes before the caller continues.
            var result = await dialogWrapper!.DisplayRatingControl(identifier, rideId, getRatingFunction);
            if (saveRatingToLocalDatabaseFunction != null)
            {
                await saveRatingToLocalDatabaseFunction(result);
            }
            return result;
        }
    }

    public static async Task<POISelectionResult?> DisplayPOISelector(IEnumerable<PointOfInterestInfo> pointOfInterestInfos)
    {
        var identifier = Guid.NewGuid();
        MobileLogger.Instance.LogInfo($"{nameof(PassengerDialogHelper)} at {nameof(DisplayPOISelector)} is now displaying a POISelector. Identifier: {identifier.ToString()}");
        using (var dialogWrapper = new BirdieDesignDialogWrapper() as IDialogWrapper)
        {
            // The selector shows the POI names as labels, in the same order as the items.
            var result = await dialogWrapper!.DisplayDynamicDialog<PointOfInterestInfo>(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PointOfInteresSelectorDialogTitle"),
                                                                            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PointOfInteresSelectorDialogContent"),
                                                                            identifier,
                                                                            pointOfInterestInfos,
                                                                            pointOfInterestInfos.Select(z => z.Name).ToArray());
            // A result object is always returned; its SelectedPOI holds whatever the dialog
            // returned.
            return new POISelectionResult() { SelectedPOI = result };
        }
    }

    public static async Task<PaymentModeItem?> DisplayPaymentModeReviewDialog(List<DebitedCustomerBankCard> bankCards)
    {
        var identifier = Guid.NewGuid();
        MobileLogger.Instance.LogInfo($"{nameof(PassengerDialogHelper)} at {nameof(DisplayPaymentModeReviewDialog)} is now displaying a PaymentModeReviewDialog. Identifier: {identifier.ToString()}");
        using (_ = new BirdieDesignDialogWrapper() as IDialogWrapper)
        {
            var paymentModeItems = new List<PaymentModeItem>();

            // Each bank card becomes a card item that is disabled when the card has no balance for
            // debit. A card with a blank name gets a translated default name.
            foreach (var card in bankCards)
            {
                var paymentModeItem = new PaymentModeItem()
                {
                    PaymentMode = CommonMobileEnumValues.PaymentModeType.Card,
                    Name = card.Name,
                    LocalID = card.Id,
                    Disabled = !card.HasBalanceForDebit
                };
                if (string.IsNullOrWhiteSpace(paymentModeItem.Name))
                {
                    paymentModeItem.Name = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("DefaultCardName");
                }
                paymentModeItems.Add(paymentModeItem);
            }

            // Cash is always offered, as the last item.
            paymentModeItems.Add(new PaymentModeItem() { PaymentMode = CommonMobileEnumValues.PaymentModeType.Cash });

            var dialog = new PaymentModeReviewDialogPopup(Guid.NewGuid(), paymentModeItems);
            PaymentModeItem? selectedPaymentMode = null;
            // The popup reports the choice through OnResult, and the loop below polls for it every
            // 500 ms. The method therefore returns only after a payment mode has been chosen.
            dialog.OnResult += ((Guid identifier, object popup, PaymentModeItem paymentmode) =>
            {
                selectedPaymentMode = paymentmode;
            });

            await MopupService.Instance.PushAsync(dialog);

            while (selectedPaymentMode == null)
            {
                await Task.Delay(500);
            }
            return selectedPaymentMode;
        }
    }

    /// <summary>
    /// This method is async void, so the popup is shown fire-and-forget and callers cannot await it
    /// or catch its exceptions.
    /// </summary>
    public static async void DisplayUnpaidRideDialog(UnpaidRide unpaidRide, bool isUnansweredPendingPaymentsChecked = false)
    {
        if (MopupService.Instance?.PopupStack?.Any(popup => popup is UnpaidRidePopup) ?? false)
        {
            //an unpaid popup is already displayed, do not display anything..
            return;
        }
        UnpaidRidePopup unpaidRidePopup = new UnpaidRidePopup();
        // The view model receives the ride and the flag, and it is set before the popup is pushed.
        unpaidRidePopup.BindingContext = new ViewModels.UnpaidRidePopupViewModel(unpaidRide, isUnansweredPendingPaymentsChecked);
        await MopupService.Instance.PushAsync(unpaidRidePopup);
    }
}
