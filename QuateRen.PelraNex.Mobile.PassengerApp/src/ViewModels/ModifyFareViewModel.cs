/*
 * View model for a modal in which a passenger enters a new fare for a ride. The caller first calls
 * Initalize with the ride serial number and payment mode, and cash rides get an alert before the
 * modal closes. ModifyCommand checks Fare, locks the UI, sends the serial number and fare through
 * CustomerOrderAPIService, and closes the modal once the handled response reports success. The
 * back command and a successful change both leave through CloseModal, which pops the modal on the
 * UI dispatcher.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using Plugin.FirebasePushNotifications;
using static QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    public class ModifyFareViewModel : ViewModel
    {
        private Command _onBackButtonPressedCommand;

        /// <summary>
        /// Created once on first access; it closes the modal without sending anything.
        /// </summary>
        public Command OnBackButtonPressedCommand => _onBackButtonPressedCommand ?? (_onBackButtonPressedCommand = new Command(() => CloseModal()));

        private Command _modifyCommand;
        /// <summary>
        /// Resolved once from the Resolver container in the constructor and reused for every
        /// submission.
        /// </summary>
        private CustomerOrderAPIService _customerOrderAPIService;
        /// <summary>
        /// Nullable so that an empty entry differs from zero, and zero passes validation.
        /// </summary>
        private double? _fare;
        private string _rideSerialNumber;

        public Command ModifyCommand => _modifyCommand ?? (_modifyCommand = new Command(ModifyFare));

        public ModifyFareViewModel()
        {
            _customerOrderAPIService = Resolver.Resolve<CustomerOrderAPIService>();
        }

        /// <summary>
        /// Non-cash modes leave the modal open for input, while cash mode shows an alert and then
        /// closes it.
        /// </summary>
        public void Initalize(string rideSerialNumber, PaymentModeType paymentMode)
        {
            CheckPaymentMode(paymentMode);

            RideSerialNumber = rideSerialNumber;
        }

        /// <summary>
        /// Only PaymentModeType.Cash triggers the alert and close; any other mode returns with no
        /// effect.
        /// </summary>
        private async void CheckPaymentMode(PaymentModeType paymentMode)
        {
            if (paymentMode == PaymentModeType.Cash)
            {
                await DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ModifyFareView_CashError_Title"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ModifyFareView_CashError"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"));

                CloseModal();
            }
        }

        private async void ModifyFare()
        {
            try
            {
                // Checks run in order: null shows the required-fare alert, a value such as -5
                // shows the negative-fare alert, and 0 or more continues.
                if (!Fare.HasValue)
                {
                    DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ModifyFareView_FareRequiredErrorTitle"),
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ModifyFareView_FareRequiredErrorBody"),
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"));

                    return;
                }

                if (Fare < 0)
                {
                    DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ModifyFareView_NegativeFareErrorTitle"),
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ModifyFareView_NegativeFareErrorBody"),
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"));

                    return;
                }

                
                // The lock comes after validation, so the validation alerts never lock the screen.
                await LockUserInterfaceAsync();

                MobileLogger.Instance.LogInfo($"ModifyFareViewModel at ModifyFare: Fare modification submitted.");

                Entites.ApiResponses.ComplainRidePaymentAPIResponse response = await _customerOrderAPIService.ModifyFare(RideSerialNumber, Fare.Value);

                // The modal closes only when HandleApiResponse returns true; otherwise it stays
                // open with the entered fare.
                if (await APIResponseHandler.HandleApiResponse(response))
                {
                    MobileLogger.Instance.LogInfo($"ModifyFareViewModel at ModifyFare: Fare modification was successful.");

                    CloseModal();
                }
            }
            catch(Exception exc)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(exc, $"ModifyFareViewModel at ModifyFare: Error on default bankcard selection.", "ErrorMessageOnComplainRidePayment");
            }
            finally
            {
                // The finally block runs on success, on failure, on an exception and on the early
                // validation returns.
                UnlockUserInterfaceAsync();
            }
        }

        private void CloseModal()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"ModifyFareViewModel at CloseModal: Closing modal");
                // The pop is sent to the application dispatcher because CloseModal is also reached
                // from async continuations; if Navigation is null, nothing is popped.
                Microsoft.Maui.Controls.Application.Current.Dispatcher.Dispatch(async () =>
                {
                    base.Navigation?.PopModalAsync();
                });
            }
            catch (Exception exc)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(exc, $"ModifyFareViewModel at CloseModal: Exception occured at closing ModifyFareViewModel modal.", "ErrorClose");
            }
        }

        /// <summary>
        /// Bound to the fare entry; SetProperty stores the value and raises change notification.
        /// </summary>
        public double? Fare
        {
            get { return _fare; }
            set { SetProperty(ref _fare, value); }
        }

        /// <summary>
        /// Set by Initalize and sent as the ride identifier in the fare-change request.
        /// </summary>
        public string RideSerialNumber
        {
            get { return _rideSerialNumber; }
            set { SetProperty(ref _rideSerialNumber, value); }
        }
    }
}
