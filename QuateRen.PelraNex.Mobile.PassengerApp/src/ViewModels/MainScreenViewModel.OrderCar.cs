/*
 * Places a ride order from the main screen. It locks the UI, then runs a chain of checks: a
 * running reverse geocoding, the B2B cost center lookup, the tariff, address validation, the
 * selected offer and its availability, and the B2B payment data. Each failed check shows a
 * translated alert or logs a message, then returns. When every check passes, it sends the ride
 * request and may resend it once with a card the user picks from the server's list. It then either
 * shows a SimplePay error, or stops offer polling and opens the order tracker with the new ride
 * id.
 */
using CommunityToolkit.Maui.Views;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.UIHelper;
using QuateRen.PelraNex.Mobile.PassengerApp.Views;
using Microsoft.Maui.Controls;
using System;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;

public partial class MainScreenViewModel : ViewModel
{

        /// <summary>
        /// Returns without ordering whenever a check fails. Exceptions are handled inside, so
        /// callers see no throw. The UI lock taken here is released in the finally block on every
        /// path.
        /// </summary>
        private async Task OrderCar()
        {
            MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OrderCar)}: Ordering car with parameters: {nameof(FromAddress)}: {FromAddress?.ToDebugString()}, {nameof(ToAddress)}: {ToAddress?.ToDebugString()}, {nameof(FromAddress)}, {nameof(FromAddress.PointOfInterestId)}: {FromAddress?.PointOfInterestId}, {nameof(ToAddress.PointOfInterestId)}: {ToAddress?.PointOfInterestId}");

            // The lock is taken before the try block, so the finally block releases it after each
            // early return below as well as after success or an exception.
            await LockUserInterfaceAsync();

            try
            {
                // The shared flag is copied to a local under _reverseGeocodingLock, so the lock is
                // not held while the alert dialog is shown.
                bool isGeocoding = false;
                lock(_reverseGeocodingLock)
                {
                    isGeocoding = _isReverseGeocoding;
                }

                // Ordering is refused while a reverse geocoding is in progress.
                if (isGeocoding)
                {
                    DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelOrderCarActiveGeocodingTitle"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelOrderCarActiveGeocodingBody"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"));

                    return;
                }

                // Only the default B2B mode without a cost center triggers a lookup. The asset
                // type, asset id and cached phone number select the cost centers. If a cost center
                // is already set, or the mode is not default B2B, this block is skipped.
                if (IsSelectedPaymentModeDefaultB2B() &&
                        string.IsNullOrWhiteSpace(SelectedPaymentModeItem.B2BPaymentData.CostCenterId))
                {
                    MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OrderCar)}: Getting CostCenters for Payment mode: {SelectedPaymentModeItem?.ToDebugString()}");

                    try
                    {

                        GetCostCentersAPIResponse getCostCentersResult = await _paymentAPIService.GetCostCentersByB2BAssetIdAndPhoneNumber(SelectedPaymentModeItem.B2BPaymentData.Type.MapToPaymentAssetType(), SelectedPaymentModeItem.B2BPaymentData.AssetId,
                            _passengerAppPreferenceCache.PhoneNumber);

                        if (await APIResponseHandler.HandleApiResponse(getCostCentersResult))
                        {
                            // A true result ends this call without sending an order. A false
                            // result lets the remaining checks run.
                            if (await ShowCostCenterChooserIfNecessaryAsync(getCostCentersResult))
                            {
                                return;
                            }
                        }
                        else
                        {
                            // When the response handler rejects the lookup, the selection falls
                            // back to Cash and the order stops.
                            MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OrderCar)}: Getting CostCenters failed, switching selected payment mode to Cash.");

                            // FirstOrDefault yields null if AvailablePaymentModes has no Cash
                            // entry, and that null is passed to the command. The null-conditional
                            // skips the call only when the command itself is null.
                            OnPaymentModeSelectedCommand?.Execute(this.AvailablePaymentModes.FirstOrDefault(z => z.PaymentMode == CommonMobileEnumValues.PaymentModeType.Cash));

                            return;
                        }

                    }
                    catch (Exception ex)
                    {
                        // A failed lookup is handled here and stops the order, so the outer catch
                        // is not reached for it. The log context names
                        // ShowCostCenterChooserIfNecessaryAsync rather than OrderCar.
                        CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(MainScreenViewModel)} at {nameof(ShowCostCenterChooserIfNecessaryAsync)}: Could not get costcenters for b2b payment mode, exception occured.", "PaymentSelectorViewModelErrorOnGetCostCenters");

                        return;
                    }
                }

                // A missing tariff in the preference cache blocks ordering before the addresses
                // are checked.
                if (_passengerAppPreferenceCache.ActualTariff == null)
                {
                    DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModel_MissingTarrifTitle"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModel_MissingTarrifBody"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"));

                    return;
                }

                // Any result other than Valid blocks the order. The actual result is logged, but
                // the user sees one generic invalid-address dialog.
                var validationResult = ValidateAddresses();
                if (validationResult != PassengerAppEnumValues.AddressValidationResult.Valid)
                {
                    MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OrderCar)}: Address validation result was not {PassengerAppEnumValues.AddressValidationResult.Valid}. Result: {validationResult}.");

                    DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("TitleInvalidAddress"),
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ContentModifyAddress"),
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"));

                    return;
                }

                // The null check and the availability check each take _offerLockObject separately.
                // The second block reads SelectedOffer again under its own lock.
                lock (_offerLockObject)
                {

                    if (SelectedOffer == null)
                    {
                        MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OrderCar)}: {nameof(SelectedOffer)} was null.");

                        DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("TitleSelectAnOffer"),
                            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ContentSelectAnOffer"),
                            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"));

                        return;
                    }
                }

                lock (_offerLockObject)
                {
                    // An offer that exists but is no longer available blocks the order with its
                    // own dialog.
                    if (!SelectedOffer.IsAvailable)
                    {
                        MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OrderCar)}: {nameof(SelectedOffer)} was not available.");

                        DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelSelectedOfferNotAvailableTitle"),
                            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelSelectedOfferNotAvailableContent"),
                            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelSelectedOfferNotAvailableOk"));

                        return;
                    }
                }

                // This covers every B2B selection, not only the default one handled above. A B2B
                // mode without B2BPaymentData is logged as an error.
                if (SelectedPaymentModeItem.PaymentMode == CommonMobileEnumValues.PaymentModeType.B2B &&
                    SelectedPaymentModeItem.B2BPaymentData == null)
                {
                    MobileLogger.Instance.LogError($"{nameof(MainScreenViewModel)} at {nameof(OrderCar)}: {nameof(SelectedPaymentModeItem)} was {SelectedPaymentModeItem}, but {nameof(SelectedPaymentModeItem.B2BPaymentData)} was null.");

                    DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelB2BDataMissingTitle"),
                                            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelB2BDataMissingContent"),
                                            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelB2BDataMissingOK"));

                    return;
                }

                // B2BPaymentData can be dereferenced here because the previous check returns when
                // it is null for B2B. A blank AssetId reuses the same title and button keys but
                // has its own content key.
                if (SelectedPaymentModeItem.PaymentMode == CommonMobileEnumValues.PaymentModeType.B2B &&
                    string.IsNullOrWhiteSpace(SelectedPaymentModeItem.B2BPaymentData.AssetId))
                {
                    MobileLogger.Instance.LogError($"{nameof(MainScreenViewModel)} at {nameof(OrderCar)}: {nameof(SelectedPaymentModeItem)} was {SelectedPaymentModeItem}, and the  {nameof(SelectedPaymentModeItem.B2BPaymentData)}'s {nameof(SelectedPaymentModeItem.B2BPaymentData.AssetId)} was null or whitespace.");

                    DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelB2BDataMissingTitle"),
                                            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelB2BAssetIdMissingContent"),
                                            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelB2BDataMissingOK"));

                    return;
                }

                #region order ride

                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OrderCar)}: Calling server start. {nameof(FromAddress)}: {FromAddress?.ToDebugString()}, {nameof(ToAddress)}: {ToAddress?.ToDebugString()}, {nameof(FromAddress)}, {nameof(FromAddress.PointOfInterestId)}: {FromAddress?.PointOfInterestId}, {nameof(ToAddress.PointOfInterestId)}: {ToAddress?.PointOfInterestId}");


                // The event is sent before the request, so it counts order attempts whatever the
                // server replies.
                FirebaseAnalytics.SendEvent("order_car");

                // The offer's lowest fare, time in seconds, distance in meters and offer time are
                // sent as they were selected. The three B2B values become null through ?. when the
                // mode carries no B2B data.
                var apiResponse = await _customerOrderApiService.RequestRide(FromAddress.Address, ToAddress.Address, SelectedPaymentModeItem.PaymentMode, NoteToDriver,
                    SelectedOffer.LowestOfferedFare,
                    SelectedOffer.OfferedTimeInSec, SelectedOffer.DistanceInMeter, SelectedOffer.OfferTime, SelectedPaymentModeItem?.ServerID, SelectedAllAbilityIDs, SelectedVoucher?.ServerID,
                    FromAddress.PointOfInterestId, ToAddress.PointOfInterestId, SelectedPaymentModeItem.B2BPaymentData?.AssetId, SelectedPaymentModeItem.B2BPaymentData?.Type, SelectedPaymentModeItem.B2BPaymentData?.CostCenterId);

                // The retry happens only when Success is explicitly false and the response lists
                // customer cards. A null response skips it. There is at most one retry.
                if (apiResponse?.Success == false &&
                    apiResponse?.CustomerCards != null)
                {
                    // The dialog returns the chosen entry. Its LocalID replaces the server payment
                    // id in the second request.
                    var cc = await PassengerDialogHelper.DisplayPaymentModeReviewDialog(apiResponse.CustomerCards);
                    // The mode is mapped so that Cash stays Cash and any other choice is sent as
                    // Card. For example, picking a B2B entry resends the order as Card. The B2B
                    // fields still come from SelectedPaymentModeItem.
                    apiResponse = await _customerOrderApiService.RequestRide(FromAddress.Address, ToAddress.Address,
                        cc.PaymentMode == CommonMobileEnumValues.PaymentModeType.Cash ? CommonMobileEnumValues.PaymentModeType.Cash : CommonMobileEnumValues.PaymentModeType.Card,
                        NoteToDriver, SelectedOffer.LowestOfferedFare,
                        SelectedOffer.OfferedTimeInSec, SelectedOffer.DistanceInMeter, SelectedOffer.OfferTime, cc.LocalID, SelectedAllAbilityIDs, SelectedVoucher?.ServerID,
                        FromAddress.PointOfInterestId, ToAddress.PointOfInterestId, SelectedPaymentModeItem.B2BPaymentData?.AssetId, SelectedPaymentModeItem.B2BPaymentData?.Type, SelectedPaymentModeItem.B2BPaymentData?.CostCenterId);
                }


                // The SimplePay payment error is checked first, so the general response handler
                // never runs for it and only the dedicated dialog appears.
                if (apiResponse is not null && apiResponse.IsSimplePayPaymentError)
                {
                    DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("GeneralSimplePayErrorTitle"),
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("GeneralSimplePayErrorContent"),
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("GeneralSimplePayErrorConfirm"));

                    return;
                }
                else if (await APIResponseHandler.HandleApiResponse(apiResponse))
                {
                    // At this point the handler has accepted the response, so RideId is read
                    // without a null check.
                    MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OrderCar)}: Server responded the order creation was success. {nameof(apiResponse.RideId)}: {apiResponse.RideId}.");

                    // Offer polling is stopped before navigation, so offers are no longer
                    // refreshed once a ride exists.
                    StopOfferUpdatePolling();

                    // The tracker becomes the navigation root, and its view model is initialized
                    // with the new ride id. InitializeAsync is not awaited inside the callback.
                    Navigation.PushToRoot<OrderProcessTrackerViewModel>((viewModel, page) => {
                        viewModel.InitializeAsync(apiResponse.RideId);
                    });
                }
                else
                {
                    // The response handler rejected the reply, so only its error message is
                    // logged. apiResponse may be null here, hence the ?. operator.
                    MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OrderCar)}: Server responded the order creation was NOT success: {apiResponse?.ErrorMessage}.");
                    return;
                }

                #endregion


            }
            catch (Exception ex)
            {
                // Exceptions from either request, the payment review dialog or navigation end up
                // here under the ErrorMessageOnOrderCar key.
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"Could not Request Ride, exception occured.", "ErrorMessageOnOrderCar");
            }
            finally
            {
                // Runs after every return above. The unlock call is not awaited, so the method can
                // finish before the UI is released.
                UnlockUserInterfaceAsync();
            }
        }
}
