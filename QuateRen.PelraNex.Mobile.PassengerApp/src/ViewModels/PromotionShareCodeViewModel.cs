/*
 * Backs the modal that shows the customer's own promotion code and lets them share an invitation
 * message. Initalize reads the code once from the preference cache, upper-cases it and exposes it
 * through MyPromotionCode for binding. Until Initalize runs, MyPromotionCode stays null, so the
 * promotions screen calls it when it pushes this modal. The share command asks the customer API
 * for an invitation text and passes it to the platform share sheet only when the response handler
 * accepts the response. The back command pops the modal.
 */
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using Microsoft.Maui.ApplicationModel.DataTransfer;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    public class PromotionShareCodeViewModel : ViewModel
    {
        #region Fields

        /// <summary>
        /// Both commands are built on first access through ??= and then reused, so every binding
        /// gets the same instance.
        /// </summary>
        private Command _onBackButtonPressedCommand;
        private Command _sharePromotionCodeCommand;
        private readonly PassengerAppPreferenceCache _passengerAppPreferenceCache;
        private readonly CustomerAPIService _customerAPIService;
        private string _myPromotionCode;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the on back pressed command
        /// </summary>
        public Command OnBackButtonPressedCommand => _onBackButtonPressedCommand ??= new Command(ClosePromotionShareCodeModal);

        /// <summary>
        /// Gets the share promotion code command
        /// </summary>
        public Command SharePromotionCodeCommand => _sharePromotionCodeCommand ??= new Command(() => { SharePromotionCode(); });

        /// <summary>
        /// Gets the customer promotion code to share
        /// </summary>
        public string MyPromotionCode
        {
            get => _myPromotionCode;
            set => SetProperty(ref _myPromotionCode, value);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an instance of <seealso cref="PromotionShareCodeViewModel"/>
        /// </summary>
        public PromotionShareCodeViewModel()
        {
            // Both services come from the shared Resolver rather than from constructor parameters,
            // so this view model can be created with no arguments.
            _passengerAppPreferenceCache = Resolver.Resolve<PassengerAppPreferenceCache>();
            _customerAPIService = Resolver.Resolve<CustomerAPIService>();
        }

        #endregion
        #region Methods

        /// <summary>
        /// Intaliazes the PromotionShareCodeViewModel.
        /// </summary>
        public void Initalize()
        {
            MobileLogger.Instance.LogInfo($"PromotionShareCodeViewModel at {nameof(Initalize)}: Initalizing started.");
            // The null-conditional means a missing cached code leaves MyPromotionCode null instead
            // of throwing; otherwise, for example, "abc12" becomes "ABC12" under the current
            // culture.
            MyPromotionCode = _passengerAppPreferenceCache.CustomerPromotionCodeToShare?.ToUpper();
            MobileLogger.Instance.LogInfo($"PromotionShareCodeViewModel at {nameof(Initalize)}: Initalizing sucessed.");

        }

        /// <summary>
        /// Gets the invitation message from server and opens the share dialog with it.
        /// </summary>
        private async Task SharePromotionCode()
        {
            try
            {
                var response = await _customerAPIService.GetCustomerInvitationMessageAsync();
                // Anything HandleApiResponse rejects ends the method quietly here, and no share
                // sheet opens.
                var apiResponseIsValid = await APIResponseHandler.HandleApiResponse(response);
                if (apiResponseIsValid)
                {
                    // Only the invitation message text is shared, not MyPromotionCode itself.
                    await Share.RequestAsync(new ShareTextRequest(response.InvitationMessage));
                }
            }
            catch (Exception exception)
            {
                // One catch covers failures from the API call, the response check and the share
                // request alike.
                CommonRuntimeErrorHandler.HandleRuntimeException(exception, $"PromotionsViewModel at {nameof(SharePromotionCode)}: Exception occured at closing {nameof(PromotionShareCodeViewModel)} modal.", "ErrorMessagePromotionCodeSharerOpen");
            }
        }


        #region Non Logic Methods 

        /// <summary>
        /// Closes the PromotionShareCodeViewModel modal.
        /// </summary>
        private void ClosePromotionShareCodeModal()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"PromotionsViewModel at {nameof(ClosePromotionShareCodeModal)}: Closing promotion code share modal");
                // If Navigation is null the pop is skipped. The returned task is not awaited, so
                // this try only sees exceptions thrown before the call returns.
                Navigation?.PopModalAsync();
            }
            catch (Exception exception)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(exception, $"PromotionsViewModel at {nameof(ClosePromotionShareCodeModal)}: Exception occured at closing {nameof(PromotionShareCodeViewModel)} modal.", "ErrorMessageClosePromotionCodeShare");
            }
        }
        #endregion
        #endregion

    }
}
