/*
 * Backs the popup that shows an unpaid ride and lets the passenger pay it or answer a pending
 * payment. The payment command closes this popup and opens the payment-mode popup for the same
 * ride. The accept and refuse commands send the answer to the order API and show a localized alert
 * on a SimplePay error; on a successful response they close the popup and refresh ride sharing.
 * When the view model was created with the check flag set, either answer is followed by a query of
 * pending rides that may open further modal pages.
 */
using System.Linq;
using System.Threading.Tasks;

using Mopups.Services;

using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.Mobile.PassengerApp.Views.Popups;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;

internal class UnpaidRidePopupViewModel : ViewModel
{
    private CustomerOrderAPIService _customerAPIService;

    private UnpaidRide _unpaidRide;
    public UnpaidRide UnpaidRide
    {
        get => _unpaidRide;
        set => SetProperty(ref _unpaidRide, value);
    }

    /// <summary>
    /// When true, answering a pending payment is followed by CheckUnansweredPendingPayments,
    /// whatever the outcome of the answer.
    /// </summary>
    private bool _isUnansweredPendingPaymentsChecked;

    private Command _startPaymentCommand;

    private Command _acceptPendingPaymentCommand;

    private Command _refusePendingPaymentCommand;

    /// <summary>
    /// Each command is created on first access and then reused; the parameter is cast directly, so
    /// a parameter of another type throws InvalidCastException when the command runs.
    /// </summary>
    public Command StartPaymentCommand => _startPaymentCommand ?? (_startPaymentCommand = new Command((object pendingRide) =>
    {
        StartPayment((UnpaidRide)pendingRide);
    }));

    /// <summary>
    /// Unboxing to long needs the parameter to be a boxed long; a boxed int, for example, is
    /// rejected with InvalidCastException.
    /// </summary>
    public Command AcceptPendingPaymentCommand => _acceptPendingPaymentCommand ?? (_acceptPendingPaymentCommand = new Command((object rideFinancialTransactionId) =>
    {
        AcceptPendingPayment((long)rideFinancialTransactionId);
    }));

    public Command RefusePendingPaymentCommand => _refusePendingPaymentCommand ?? (_refusePendingPaymentCommand = new Command((object rideFinancialTransactionId) =>
    {
        RefusePendingPayment((long)rideFinancialTransactionId);
    }));

    public UnpaidRidePopupViewModel(UnpaidRide unpaidRide)
    {
        _customerAPIService = Common.IOC.Resolver.Resolve<CustomerOrderAPIService>();
        UnpaidRide = unpaidRide;
        _isUnansweredPendingPaymentsChecked = false;
    }

    /// <summary>
    /// This overload sets the flag that controls the follow-up check; the one-argument constructor
    /// leaves it false.
    /// </summary>
    public UnpaidRidePopupViewModel(UnpaidRide unpaidRide, bool isUnansweredPendingPaymentsChecked)
        : this(unpaidRide)
    {
        _isUnansweredPendingPaymentsChecked = isUnansweredPendingPaymentsChecked;
    }

    private async void StartPayment(UnpaidRide unpaidRide)
    {
        // The unpaid-ride popup is removed before the payment-mode popup is pushed, so the two are
        // not stacked.
        await MopupService.Instance.PopLastByTypeAsync<UnpaidRidePopup>();
        PaymentModePopup view = new PaymentModePopup
        {
            BindingContext = new PaymentModePopupViewModel(unpaidRide)
        };
        await MopupService.Instance.PushAsync(view);
    }

    private async void AcceptPendingPayment(long rideFinancialTransactionId)
    {
        try
        {
            await LockUserInterfaceAsync();
            MobileLogger.Instance.LogInfo("UnpaidRidePopupViewModel at AcceptPendingPayment: Accepting pending payment.");
            AnswerPendingPaymentAPIResponse answerPendingPaymentAPIResponse = await _customerAPIService.AnswerPendingPayment(rideFinancialTransactionId, isAccepted: true);
            // A SimplePay error only shows the alert and leaves the popup open. APIResponseHandler
            // is consulted only for responses without that error, including a null response.
            if (answerPendingPaymentAPIResponse != null && answerPendingPaymentAPIResponse.IsSimplePayError)
            {
                DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("GeneralSimplePayErrorTitle"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("GeneralSimplePayErrorContent"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("GeneralSimplePayErrorConfirm"));
            }
            else if (await APIResponseHandler.HandleApiResponse(answerPendingPaymentAPIResponse))
            {
                // The popup is closed and ride sharing is refreshed only when the handler reports
                // success.
                MobileLogger.Instance.LogInfo("UnpaidRidePopupViewModel at AcceptPendingPayment: Pending payment accepted.");
                await MopupService.Instance?.PopLastByTypeAsync<UnpaidRidePopup>();
                CustomerRideLogic.RefreshRideShare();
            }
            // This runs after both success and failure of the answer, but not when an exception
            // has jumped to the catch block.
            if (_isUnansweredPendingPaymentsChecked)
            {
                await CheckUnansweredPendingPayments();
            }
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(ex, "UnpaidRidePopupViewModel at AcceptPendingPayment: Error on accepting pending payment", "ErrorMessageOnAnswerPendingPayment");
        }
        finally
        {
            UnlockUserInterfaceAsync();
        }
    }

    private async void RefusePendingPayment(long rideFinancialTransactionId)
    {
        try
        {
            await LockUserInterfaceAsync();
            MobileLogger.Instance.LogInfo("UnpaidRidePopupViewModel at RefusePendingPayment: Refusing pending payment.");
            // The same flow as AcceptPendingPayment, differing only in sending isAccepted as false
            // and in its log texts.
            AnswerPendingPaymentAPIResponse answerPendingPaymentAPIResponse = await _customerAPIService.AnswerPendingPayment(rideFinancialTransactionId, isAccepted: false);
            if (answerPendingPaymentAPIResponse != null && answerPendingPaymentAPIResponse.IsSimplePayError)
            {
                DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("GeneralSimplePayErrorTitle"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("GeneralSimplePayErrorContent"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("GeneralSimplePayErrorConfirm"));
            }
            else if (await APIResponseHandler.HandleApiResponse(answerPendingPaymentAPIResponse))
            {
                MobileLogger.Instance.LogInfo("UnpaidRidePopupViewModel at RefusePendingPayment: Pending payment refused.");
                await MopupService.Instance?.PopLastByTypeAsync<UnpaidRidePopup>();
                CustomerRideLogic.RefreshRideShare();
            }
            if (_isUnansweredPendingPaymentsChecked)
            {
                await CheckUnansweredPendingPayments();
            }
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(ex, "UnpaidRidePopupViewModel at RefusePendingPayment: Error on refusing pending payment", "ErrorMessageOnAnswerPendingPayment");
        }
        finally
        {
            UnlockUserInterfaceAsync();
        }
    }

    private async Task CheckUnansweredPendingPayments()
    {
        try
        {
            MobileLogger.Instance.LogInfo("UnpaidRidePopupViewModel at CheckUnansweredPendingPayments: Getting unanswered pending payments.");
            // The order service is resolved again here rather than taken from the stored field;
            // the result decides which modal pages open.
            GetPendingRidesAPIResponse unansweredPendingPaymentsResponse = await Common.IOC.Resolver.Resolve<CustomerOrderAPIService>().GetPendingRides();
            if (await APIResponseHandler.HandleApiResponse(unansweredPendingPaymentsResponse))
            {
                ViewModel currentRootViewModel = ViewModelNavigation.GetCurrentRootViewModel();
                // The pending-payments list opens when there is any driver fare modification, any
                // deleted-ride fare modification, or more than one ride share invitation; a single
                // invitation alone opens only the detail page below.
                if ((unansweredPendingPaymentsResponse.DriverFareModifications?.Any() ?? false) || (unansweredPendingPaymentsResponse.DeletedRideFareModifications?.Any() ?? false) || unansweredPendingPaymentsResponse.RideShareInvitations?.Count > 1)
                {
                    // The comparison with false skips the push both when that modal is already
                    // shown and when no navigation is available, since a null result is not equal
                    // to false.
                    if (currentRootViewModel?.Navigation?.IsAtModal<PendingPaymentsViewModel>() == false)
                    {
                        MobileLogger.Instance.LogInfo("UnpaidRidePopupViewModel at CheckUnansweredPendingPayments: Navigating to PendingPaymentsViewModel");
                        // The push is not awaited, so the method continues before the page is
                        // shown; the callback initializes the page's view model.
                        currentRootViewModel?.Navigation?.PushModalAsync<PendingPaymentsViewModel>(delegate (PendingPaymentsViewModel vm, Microsoft.Maui.Controls.Page p)
                        {
                            vm.Initalize();
                        });
                    }
                }
                // This check runs independently of the one above, so with three invitations, for
                // example, both the list and the detail page for the last invitation are pushed.
                if (unansweredPendingPaymentsResponse.RideShareInvitations?.Any() ?? false)
                {
                    MobileLogger.Instance.LogInfo("UnpaidRidePopupViewModel at CheckUnansweredPendingPayments: Navigating to IncomingRideShareDetailViewModel");
                    currentRootViewModel?.Navigation?.PushModalAsync<IncomingRideShareDetailViewModel>(delegate (IncomingRideShareDetailViewModel vm, Microsoft.Maui.Controls.Page v)
                    {
                        vm.Initalize(unansweredPendingPaymentsResponse.RideShareInvitations.Last().RideShareInvitationId);
                    });
                }
            }
            else
            {
                MobileLogger.Instance.LogInfo("UnpaidRidePopupViewModel at CheckUnansweredPendingPayments: Could not get unanswered pending payments.");
            }
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(ex, "UnpaidRidePopupViewModel at CheckUnansweredPendingPayments: Exception occured at getting unanswered pending payments.", "ErrorMessageOnGetUnansweredPendingPayments");
        }
        // This is logged after both the success path and the exception path, since the catch block
        // does not return.
        MobileLogger.Instance.LogInfo("UnpaidRidePopupViewModel at CheckUnansweredPendingPayments: Method finished.");
    }
}
