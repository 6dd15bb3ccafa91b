/*
 * Drives the promotions screen: it lists the customer's vouchers, redeems a typed promotion code
 * and opens the share-code modal. Initalize starts the voucher download without awaiting it.
 * GetVouchersListFromServerAsync raises VouchersAreLoading around the request, maps each API
 * voucher into a PromotionVoucherItem, and then replaces Vouchers with a new collection or null.
 * Activating a code posts it to the customer API and, on a valid response, reloads through the
 * same method, so both flows write the shared Vouchers property. Activation and sharing lock the
 * user interface while they work and unlock it in finally blocks.
 */
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using System.Collections.ObjectModel;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    public class PromotionsViewModel : ViewModel
    {
        #region Fields

        /// <summary>
        /// The three commands are created lazily on first access and reused afterwards.
        /// </summary>
        private Command _onBackButtonPressedCommand;
        private Command _activatePromotionCodeCommand;
        private Command _sharePromotionCodeCommand;
        private readonly CustomerAPIService _customerAPIService;
        /// <summary>
        /// Vouchers is null, never an empty collection, whenever there is nothing to show: after an
        /// empty or invalid response and after an exception.
        /// </summary>
        private ObservableCollection<PromotionVoucherItem> _vouchers;
        /// <summary>
        /// This flag is true only between the start of a fetch and its finally block, so it is
        /// cleared on every path.
        /// </summary>
        private bool _vouchersAreLoading;
        private string _promotionCode;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the on back pressed command
        /// </summary>
        public Command OnBackButtonPressedCommand => _onBackButtonPressedCommand ??= new Command(ClosePromotionsModal);

        /// <summary>
        /// Gets the activate promotion code command
        /// </summary>
        public Command ActivatePromotionCodeCommand => _activatePromotionCodeCommand ??= new Command(() => { ActivatePromotionCodeAsync(); });

        /// <summary>
        /// Gets the share promotion code command
        /// </summary>
        public Command SharePromotionCodeCommand => _sharePromotionCodeCommand ??= new Command(SharePromotionCode);

        /// <summary>
        /// Gets or sets the vouchers
        /// </summary>
        public ObservableCollection<PromotionVoucherItem> Vouchers
        {
            get => _vouchers;
            set => SetProperty(ref _vouchers, value);
        }

        /// <summary>
        /// Gets or sets whether vouchers are loading
        /// </summary>
        public bool VouchersAreLoading
        {
            get => _vouchersAreLoading;
            set => SetProperty(ref _vouchersAreLoading, value);
        }

        /// <summary>
        /// Gets or sets the promotion code
        /// </summary>
        public string PromotionCode
        {
            get => _promotionCode;
            set => SetProperty(ref _promotionCode, value);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an instance of <seealso cref="PromotionsViewModel"/>
        /// </summary>
        public PromotionsViewModel()
        {
            // The API service comes from the shared Resolver, which keeps the constructor
            // parameterless.
            _customerAPIService = Resolver.Resolve<CustomerAPIService>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Closing the PromotionsViewModel with back button press.
        /// </summary>
        private void ClosePromotionsModal()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"PromotionsViewModel at {nameof(ClosePromotionsModal)}: Closing previous promotions modal");
                Navigation?.PopModalAsync();
            }
            catch (Exception exception)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(exception, $"PromotionsViewModel at {nameof(ClosePromotionsModal)}: Exception occured at closing {nameof(PromotionsViewModel)} modal.", "ErrorMessageClosePromotions");
            }
        }

        /// <summary>
        /// Intaliazes the PromotionsViewModel.
        /// </summary>
        public void Initalize()
        {

            MobileLogger.Instance.LogInfo($"PromotionsViewModel at {nameof(Initalize)}: Initalizing started.");

            // The task is not awaited, so the "sucessed" log line below is written before the
            // vouchers arrive. Errors are handled inside the fetch method itself, not here.
            GetVouchersListFromServerAsync();


            MobileLogger.Instance.LogInfo($"PromotionsViewModel at {nameof(Initalize)}: Initalizing sucessed.");
        }

        #region Promotions List Method


        /// <summary>
        /// Gets the vouchers list from server.
        /// </summary>
        public async Task GetVouchersListFromServerAsync()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"PromotionsViewModel at {nameof(GetVouchersListFromServerAsync)}: Getting voucher list from server started.");
                // The flag is set before the request so the view can show loading while the call
                // is in flight.
                VouchersAreLoading = true;
                var apiResponse = await _customerAPIService.GetVouchers();
                var apiResponseIsValid = await APIResponseHandler.HandleApiResponse(apiResponse);
                if (apiResponseIsValid)
                {
                    // A null list and an empty list are treated the same, and both leave Vouchers
                    // null.
                    if (apiResponse.Vouchers is null || apiResponse.Vouchers.Count == 0)
                    {
                        MobileLogger.Instance.LogInfo($"PromotionsViewModel at {nameof(GetVouchersListFromServerAsync)}: Server responded, there are no available and used vouchers.");
                        Vouchers = null;
                    }
                    else
                    {
                        // Each API item is copied field by field into a view item in the same
                        // order, so three API vouchers give three PromotionVoucherItem entries.
                        List<PromotionVoucherItem> vouchers = new List<PromotionVoucherItem>();
                        foreach (var apiVoucherItem in apiResponse.Vouchers)
                        {
                            vouchers.Add(new PromotionVoucherItem()
                            {
                                Currency = apiVoucherItem.Currency,
                                ExpDate = apiVoucherItem.ExpDate,
                                IsExpired = apiVoucherItem.IsExpired,
                                IsUseable = apiVoucherItem.IsUseable,
                                IsUsed = apiVoucherItem.IsUsed,
                                Name = apiVoucherItem.Name,
                                UseDate = apiVoucherItem.UseDate,
                                Value = apiVoucherItem.Value

                            });
                        }

                        MobileLogger.Instance.LogInfo($"{nameof(PromotionsViewModel)} at {nameof(GetVouchersListFromServerAsync)}: Available and used vouchers got back from server: {vouchers?.Count}.");
                        // A fresh collection is assigned instead of filling the old one, so the
                        // list is swapped in a single property assignment.
                        Vouchers = new ObservableCollection<PromotionVoucherItem>(vouchers);
                    }
                }
                else
                {
                    // An invalid response clears any previously shown list rather than keeping
                    // stale vouchers.
                    Vouchers = null;
                }
                MobileLogger.Instance.LogInfo($"PromotionsViewModel at {nameof(GetVouchersListFromServerAsync)}: Getting voucher list from server sucessed.");

            }
            catch (Exception exception)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(exception, $"PromotionsViewModel at {nameof(GetVouchersListFromServerAsync)}: Exception occured at getting used and available vouchers from server.", "PromotionsViewModelCouldNotGetUsedAndAvailableVouchers");

                // An exception also clears the list, matching the invalid-response case.
                Vouchers = null;
            }
            finally
            {
                // Running in finally guarantees the loading flag drops even when the request or
                // mapping throws.
                VouchersAreLoading = false;
            }
        }

        #endregion

        #region Add Promotion Code Method


        /// <summary>
        /// Add promotion code to customer and get the updated states of vouchers
        /// </summary>
        private async Task ActivatePromotionCodeAsync()
        {
            // The response is declared outside the try so the finally block can reset it.
            AddPromotionCodeAPIResponse apiResponse = null;
            try
            {
                MobileLogger.Instance.LogInfo($"PromotionsViewModel at {nameof(ActivatePromotionCodeAsync)}: User wants to add promotion code.");
                // An empty or whitespace-only code, such as "   ", never reaches the server; it
                // shows the not-valid dialog and clears the entry instead.
                if (!string.IsNullOrWhiteSpace(PromotionCode))
                {
                    // The interface is locked before the network call so the user cannot start a
                    // second activation meanwhile.
                    await LockUserInterfaceAsync();
                    MobileLogger.Instance.LogInfo($"{nameof(PromotionsViewModel)} at {nameof(ActivatePromotionCodeAsync)}: Validating Promotion code on UI started. PromotionCode: {PromotionCode}");

                    // PromotionCode is passed as entered, and this method does no trimming or case
                    // change.
                    apiResponse = await _customerAPIService.AddPromotionCode(PromotionCode);
                    bool responseIsValid = await APIResponseHandler.HandleApiResponse(apiResponse);
                    if (responseIsValid)
                    {
                        MobileLogger.Instance.LogInfo($"{nameof(PromotionsViewModel)} at {nameof(ActivatePromotionCodeAsync)}: Adding Promotion Code on server finished successfully.  Responded vouchers: {apiResponse?.Vouchers?.ToDebugString()} ");
                        // The reload is not awaited, so the interface is unlocked in finally while
                        // the list may still be refreshing. The reload drives VouchersAreLoading
                        // itself.
                        GetVouchersListFromServerAsync();
                    }
                    else
                    {
                        // A rejected code is cleared so the entry field is empty for the next
                        // attempt.
                        PromotionCode = null;
                    }
                }
                else
                {
                    // The dialog's title, description and confirm button text each come from their
                    // own translation key for the current culture.
                    await DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_Promotions_PromoNotValid_Title"),
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_Promotions_PromoNotValid_Description"),
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_Promotions_PromoNotValid_Confirm"));
                    PromotionCode = null;
                }
            }
            catch (Exception exception)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(exception, $"PromotionsViewModel at {nameof(ActivatePromotionCodeAsync)}: Could not activate promotion code, exception occured", "ErrorMessageActivatePromotionCode");
            }
            finally
            {
                apiResponse = null;
                // Unlocking happens on every path, including the whitespace case where the
                // interface was never locked; its task is not awaited.
                UnlockUserInterfaceAsync();
            }
        }

        #endregion

        #region Non Logic Methods 

        /// <summary>
        /// Opens the share promotion code view and set the promotion code on share modal.
        /// </summary>
        private async void SharePromotionCode()
        {
            try
            {
                // The interface is locked before navigation so the share command cannot push a
                // second modal while this one opens.
                await LockUserInterfaceAsync();
                MobileLogger.Instance.LogInfo($"PromotionsViewModel at {nameof(SharePromotionCode)}: Opening promotion code share view");
                // The callback receives the new view model and its view. Calling Initalize there
                // loads the cached code before the modal is shown.
                await Navigation?.PushModalAsync<PromotionShareCodeViewModel>((vm, v) =>
                {
                    vm.Initalize();
                });
            }
            catch (Exception exception)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(exception, $"PromotionsViewModel at {nameof(SharePromotionCode)}: Exception occured at opening promotion code share view.", "PromotionsViewModelCouldNotOpenShare");
            }
            finally
            {
                // The interface is unlocked whether the modal opened or the push failed.
                UnlockUserInterfaceAsync();
            }
        }

        #endregion 
        #endregion
    }
}
