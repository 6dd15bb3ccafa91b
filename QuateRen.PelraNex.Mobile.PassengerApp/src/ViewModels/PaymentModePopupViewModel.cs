/*
 * Backs a popup where the passenger chooses how to pay for an unpaid ride: by bank card or by bank
 * transfer. Each command first closes this popup. The card path locks the UI and checks for stored
 * cards. With a card, it asks the order API to start a pending payment for the ride's financial
 * transaction. If there is no card, a payment-provider error or a failed response, it opens the
 * finances page modally instead. The transfer path opens a second popup bound to the same unpaid
 * ride.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase;
using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.Mobile.PassengerApp.Views.Popups;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide;
using Mopups.Services;
using System;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    internal class PaymentModePopupViewModel : ViewModel
    {
        CustomerOrderAPIService _customerOrderAPIService;

        UnpaidRide _unpaidRide;

        Command _bankCardSelectedCommand;

        Command _bankTransferSelectedCommand;

        public PaymentModePopupViewModel(UnpaidRide unpaidRide)
        {
            UnpaidRide = unpaidRide;

            // Navigation is built from the application's current main page, so that page must
            // exist when this view model is created.
            Navigation = new ViewModelNavigation(Microsoft.Maui.Controls.Application.Current.MainPage.Navigation);

            _customerOrderAPIService = Resolver.Resolve<CustomerOrderAPIService>();
        }

        public UnpaidRide UnpaidRide
        {
            get => _unpaidRide;
            set => SetProperty(ref _unpaidRide, value);
        }

        public Command BankCardSelectedCommand
        {
            get
            {
                // The command is created on first read and the same instance is returned
                // afterwards.
                return _bankCardSelectedCommand ?? (_bankCardSelectedCommand = new Command(BankCardSelected));
            }
        }

        async void BankCardSelected()
        {
            try
            {
                // The popup is closed before the UI lock and any modal navigation, so the finances
                // page or the lock does not sit under it.
                await MopupService.Instance?.PopLastByTypeAsync<PaymentModePopup>(animate: true);

                await LockUserInterfaceAsync();

                // A null result and an empty array are both treated as having no card; in that
                // case no transaction is started and the finances page opens instead.
                BankCardLite[] bankcards = await PassengerLocalDatabaseManager.PassengerLocalDatabase.GetBankCardsAsync();
                if (bankcards == null || bankcards.Length == 0)
                {
                    MobileLogger.Instance.LogInfo("PaymentModePopupViewModel at BankCardSelected: Navigating to Finances page, because no bank card is found.");

                    await Navigation?.PushModalAsync<FinancesViewModel>((vm, v) =>
                    {
                        vm.Initalize();
                    });

                    return;
                }

                MobileLogger.Instance.LogInfo("PaymentModePopupViewModel at BankCardSelected: Initiate bank card transaction.");

                InitiatePendingPaymentTransactionAPIReponse apiResponse = await _customerOrderAPIService.InitiatePendingPaymentTransaction(UnpaidRide.RideFinancialTransactionId);
                // The provider error is checked before the generic handler, so this case shows its
                // own translated alert and never reaches HandleApiResponse. A null response skips
                // this branch and goes straight to the handler.
                if (apiResponse != null && apiResponse.IsSimplePayError)
                {
                    DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("GeneralSimplePayErrorTitle"),
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("GeneralSimplePayErrorContent"),
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("GeneralSimplePayErrorConfirm"));

                    MobileLogger.Instance.LogInfo("PaymentModePopupViewModel at BankCardSelected: Navigating to Finances page, because simplepay error occured.");

                    await Navigation?.PushModalAsync<FinancesViewModel>((vm, v) =>
                    {
                        vm.Initalize();
                    });

                    return;
                }

                // The handler's boolean decides the outcome. True passes the transaction id to
                // CustomerRideLogic. False sends the passenger to the finances page.
                if (await APIResponseHandler.HandleApiResponse(apiResponse))
                {
                    MobileLogger.Instance.LogInfo("PaymentModePopupViewModel at BankCardSelected: Bank card transaction succeeded.");

                    CustomerRideLogic.HandleUnpaidRidePaymentStarted(UnpaidRide.RideFinancialTransactionId);
                }
                else
                {
                    MobileLogger.Instance.LogInfo("PaymentModePopupViewModel at BankCardSelected: Navigating to Finances page, because transaction failed.");

                    await Navigation?.PushModalAsync<FinancesViewModel>((vm, v) =>
                    {
                        vm.Initalize();
                    });
                }
            }
            catch (Exception ex)
            {
                // An exception from any step, including the popup close or database read, is
                // reported through the common handler with its own translation key.
                CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                    "PaymentModePopupViewModel at BankCardSelected: Bank card transaction failed.", "ErrorMessageOnInitiatePendingPaymentTransaction");
            }
            finally
            {
                // This runs on every exit, including the early returns after modal navigation, and
                // is not awaited.
                UnlockUserInterfaceAsync();
            }
        }

        public Command BankTransferSelectedCommand
        {
            get
            {
                return _bankTransferSelectedCommand ?? (_bankTransferSelectedCommand = new Command(BankTransferSelected));
            }
        }

        /// <summary>
        /// Unlike the card path, this takes no UI lock and catches nothing. It only swaps one popup
        /// for another.
        /// </summary>
        async void BankTransferSelected()
        {
            await MopupService.Instance?.PopLastByTypeAsync<PaymentModePopup>(animate: true);

            UnpaidRideBankTransferPopup unpaidRideBankTransferPopup = new UnpaidRideBankTransferPopup();
            // The new popup's view model receives the same UnpaidRide instance held here.
            unpaidRideBankTransferPopup.BindingContext = new UnpaidRideBankTransferPopupViewModel(UnpaidRide);
            await MopupService.Instance.PushAsync(unpaidRideBankTransferPopup);
        }
    }
}
