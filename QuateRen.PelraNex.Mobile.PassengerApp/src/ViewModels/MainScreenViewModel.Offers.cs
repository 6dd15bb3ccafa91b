/*
 * Gets ride offers for the chosen origin and destination, keeps them current as the user picks
 * one, and starts the order. ValidateAddresses guards GetOfferAsync, which locks the UI, asks the
 * order API for offers and turns them into selector items. Those items are published as
 * AvailableOffers under _offerLockObject before the screen switches to car type selection and
 * polling starts. OnSelectedOfferChanged refreshes map, ability, voucher and B2B payment state
 * when the selection moves. OnCarOrdered either orders at once or first runs a
 * terms-and-conditions processor whose events lead to OrderCar or set the acceptance flag.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Exceptions;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Tasks;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using static QuateRen.PelraNex.Mobile.PassengerApp.Entites.PassengerAppEnumValues;
using QuateRen.PelraNex.Mobile.PassengerApp.Extensions;
using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.Mobile.PassengerApp.Views;
using QuateRen.PelraNex.Data.Common;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Maps;
using Microsoft.Maui.Platform;
using Mopups.Services;
using Plugin.FirebasePushNotifications;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using Location = Microsoft.Maui.Devices.Sensors.Location;
using static QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    public partial class MainScreenViewModel : ViewModel
    {
        #region Methods

        /// <summary>
        /// Checks run in a fixed order: missing origin, missing destination, origin without
        /// coordinates, destination without coordinates, then too short a trip. The first failure
        /// shows its alert and returns, so one call shows at most one dialog. The coordinate checks
        /// rely on the null checks above them, so reordering them could dereference a null address.
        /// </summary>
        private AddressValidationResult ValidateAddresses()
        {
            MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(ValidateAddresses)}: Validating addresses start for: {nameof(FromAddress)}: {FromAddress?.ToDebugString()}, {nameof(ToAddress)}: {ToAddress?.ToDebugString()}");

            if (FromAddress == null)
            {
                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(ValidateAddresses)}"
                    + $":  validation result returned with {AddressValidationResult.MissingFrom}.");

                DialogHelper.DisplayAlertDialog(
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelCouldNotGetOffer"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ValidationAddressMissingFrom"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"));

                return AddressValidationResult.MissingFrom;
            }

            if (ToAddress == null)
            {
                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(ValidateAddresses)}"
                  + $":  validation result returned with {AddressValidationResult.MissingTo}.");

                DialogHelper.DisplayAlertDialog(
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelCouldNotGetOffer"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ValidationAddressMissingTo"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"));

                return AddressValidationResult.MissingTo;
            }

            if (FromAddress.Address.Coordinates == null)
            {
                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(ValidateAddresses)}"
                  + $":  validation result returned with {AddressValidationResult.InvalidFrom}.");

                DialogHelper.DisplayAlertDialog(
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelCouldNotGetOffer"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ValidationAddressInvalidFrom"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"));

                return AddressValidationResult.InvalidFrom;
            }

            if (ToAddress.Address.Coordinates == null)
            {
                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(ValidateAddresses)}"
                  + $":  validation result returned with {AddressValidationResult.InvalidTo}.");

                DialogHelper.DisplayAlertDialog(
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelCouldNotGetOffer"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ValidationAddressInvalidTo"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"));

                return AddressValidationResult.InvalidTo;
            }

            // The distance between the two coordinate pairs is compared below against a setting
            // expressed in meters, and it is logged as meters.
            var distanceBetweenFromAndToAddresses = GPSHelper.CalculateDistanceFromCoordinate(ToAddress.Address.Coordinates.Latitude,
                    ToAddress.Address.Coordinates.Longitude, FromAddress.Address.Coordinates.Latitude, FromAddress.Address.Coordinates.Longitude);

            // The comparison uses <=, so a trip exactly at the minimum is refused. With a minimum
            // of 100, a distance of 100 gives TooCloseAddresses and 100.5 passes.
            if (distanceBetweenFromAndToAddresses <= _passengerAppPreferenceCache.MinimumDistanceToOrderInMeter)
            {
                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(ValidateAddresses)}"
                  + $":  validation result is: {AddressValidationResult.TooCloseAddresses}. "
                  + $"Distance between Coordinates: {distanceBetweenFromAndToAddresses} meters. "
                  + $"Minimum distance: {_passengerAppPreferenceCache.MinimumDistanceToOrderInMeter} meters");

                DialogHelper.DisplayAlertDialog(
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelCouldNotGetOffer"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ValidationAddressTooClose"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"));

                return AddressValidationResult.TooCloseAddresses;
            }

            // Valid is reached only when both addresses exist, both have coordinates and they are
            // farther apart than the minimum.
            MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(ValidateAddresses)}: All address seems to be valid");
            return AddressValidationResult.Valid;
        }

        private async Task GetOfferAsync()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(GetOfferAsync)}: Getting offer from the server: {nameof(FromAddress)}: {FromAddress?.ToDebugString()}, {nameof(ToAddress)}: {ToAddress?.ToDebugString()}, {nameof(FromAddress)}, {nameof(FromAddress.PointOfInterestId)}: {FromAddress?.PointOfInterestId}, {nameof(ToAddress.PointOfInterestId)}: {ToAddress?.PointOfInterestId}");

                // The UI is locked before validation, and the finally block unlocks it on every
                // exit path: failed validation, early returns and exceptions.
                await LockUserInterfaceAsync();

                // Any result other than Valid has already shown its alert inside
                // ValidateAddresses, so the else branch only logs.
                if (ValidateAddresses() == AddressValidationResult.Valid)
                {
                    MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(GetOfferAsync)}: Requesting offers from server started");
                    FirebaseAnalytics.SendEvent("request_offer");

                    // The request sends both addresses, the currently selected ability IDs and the
                    // point-of-interest IDs of both ends, which may be null.
                    var apiResponse = await _customerOrderApiService.GetOffer(FromAddress.Address, ToAddress.Address, SelectedAllAbilityIDs, FromAddress.PointOfInterestId, ToAddress.PointOfInterestId);

                    // If the handler rejects the response, the else branch only marks the current
                    // selection unavailable without a dialog, and AvailableOffers keeps its
                    // previous contents.
                    if (await APIResponseHandler.HandleApiResponse(apiResponse))
                    {
                        // The tariff is written to the cache before the null check, so a null
                        // tariff from the server replaces the cached one.
                        _passengerAppPreferenceCache.ActualTariff = apiResponse.Tariff;
                        if (_passengerAppPreferenceCache.ActualTariff == null)
                        {
                            MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(GetOfferAsync)}: The tarrif returned by server is null.");
                            DialogHelper.DisplayAlertDialog(
                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModel_MissingTarrifTitle"),
                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModel_MissingTarrifBody"),
                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"));

                            // Clearing the offers and marking the selection unavailable share one
                            // lock so no reader sees the list cleared while the selection still
                            // looks available. SetSelectedOfferNoAvailable takes the same lock
                            // again, which works because C# locks are re-entrant for the same
                            // thread.
                            lock (_offerLockObject)
                            {
                                AvailableOffers = null;
                                SetSelectedOfferNoAvailable();
                            }

                            // After a failed offer request, the screen goes back to address
                            // selection so the user can change the route.
                            ChangeUIMode(MainScreenViewUIMode.AddressSelecting);
                            return;
                        }

                        // A null offer list is treated as no free taxi. This alert is awaited, and
                        // passing true below can show a second alert if the current selection was
                        // still available.
                        if (apiResponse.Offers == null)
                        {
                            MobileLogger.Instance.LogWarning($"{nameof(MainScreenViewModel)} at {nameof(GetOfferAsync)}: The response contained no offers");
                            await DialogHelper.DisplayAlertDialog(
                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("TitleNoFreeTaxiFound"),
                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ContentNoFreeTaxi"),
                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"));

                            lock (_offerLockObject)
                            {
                                AvailableOffers = null;
                                SetSelectedOfferNoAvailable(true);
                            }

                            ChangeUIMode(MainScreenViewUIMode.AddressSelecting);
                            return;
                        }

                        // A non-null but empty offer list still produces an empty collection, and
                        // the screen still switches to the car type selector and starts polling.
                        List<OrdererCarTypeSelectorItem> carOffers = new List<OrdererCarTypeSelectorItem>();

                        foreach (var item in apiResponse.Offers)
                        {
                            // Null entries are skipped one by one, so the remaining offers are
                            // still shown.
                            if (item == null)
                            {
                                MobileLogger.Instance.LogWarning($"{nameof(MainScreenViewModel)} at {nameof(GetOfferAsync)}: " +
                                    " After GetOffer call, there was a null value in the Offers list.");

                                continue;
                            }

                            // A null DriverAbilityId gets the translated normal taxi label.
                            // Otherwise the display name of the matching known ability is used, or
                            // null if none matches. IsSelected carries the selection across
                            // refreshes: it is true only if the previous list had a selected item
                            // with the same ability and the new offer is available. For example,
                            // if ability 5 was selected and its new offer is unavailable, nothing
                            // is selected.
                            carOffers.Add(new OrdererCarTypeSelectorItem
                            {
                                DriverAbilityId = item.DriverAbilityId,
                                CarTypeDescription = item.DriverAbilityId == null ?
                                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("TaxiTypeNormal") :
                                    AvailableCarAbilities.FirstOrDefault(z => z.ServerID == item.DriverAbilityId)?.DisplayName,
                                HighestOfferedFare = item.EstimatedPriceHigher,
                                LowestOfferedFare = item.EstimatedPriceLower,
                                OfferedTimeInSec = item.EstimatedTimeInSec,
                                OfferTime = item.EstimatedPriceDate,
                                DistanceInMeter = item.DistanceInMeter,
                                Currency = item.Currency,
                                IsAvailable = item.IsAvailable,
                                OfferedVoucherId = item.Voucher?.Id,
                                IsSelected = AvailableOffers != null && AvailableOffers.Any(x => x.DriverAbilityId == item.DriverAbilityId && item.IsAvailable && x.IsSelected)
                            });
                        }

                        // The collection is replaced whole rather than changed in place, so code
                        // reading it under the same lock sees either the old list or the new one.
                        lock (_offerLockObject)
                        {
                            AvailableOffers = new ObservableCollection<OrdererCarTypeSelectorItem>(carOffers);
                        }

                        // The screen switches to the car type selector before polling starts, and
                        // polling starts only after a successful offer request.
                        ChangeUIMode(MainScreenViewUIMode.CarTypeSelector);
                        StartOfferUpdatePolling();
                    }
                    else
                    {
                        SetSelectedOfferNoAvailable();
                    }

                }
                else
                {
                    MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(GetOfferAsync)}: " +
                        "The Address validation result was not valid. Requesting offers cancelled.");
                }
            }
            catch (Exception exception)
            {
                // Any exception in the request or mapping is passed to the common runtime handler
                // with the get-offer error translation key.
                CommonRuntimeErrorHandler.HandleRuntimeException(exception, $"{nameof(MainScreenViewModel)} at {nameof(OnRoutePlannerAddressesChanged)}: " +
                    $"Exception occured at  getting offer.",
                    "MainScreenViewModelErrorGetOffer");
            }
            finally
            {
                // Runs on every path. It releases the UI lock taken at the start and turns log
                // sending on after each offer attempt.
                UnlockUserInterfaceAsync();
                LogSenderTask.IsLogSendingEnabled = true;
            }
        }

        /// <summary>
        /// Acts only when an offer is selected and still available. Setting IsAvailable to false
        /// means later calls do nothing, so the dialog shows at most once until that offer becomes
        /// available again. The dialog is shown only when a caller passes true.
        /// </summary>
        private void SetSelectedOfferNoAvailable(bool showOfferNoAvailableDialog = false)
        {
            lock(_offerLockObject)
            {
                if (SelectedOffer != null && SelectedOffer.IsAvailable)
                {                    
                    if(showOfferNoAvailableDialog)
                    {
                        DialogHelper.DisplayAlertDialog(
                            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelOfferIsNotAvailableAnymoreTitle"),
                            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelOfferIsNotAvailableAnymoreContent"),
                            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelOfferIsNotAvailableAnymoreConfirm"));

                    }
                    SelectedOffer.IsAvailable = false;
                }
            }
        }

        /// <summary>
        /// Call after the offer is changed by the user or because of an offer update
        /// </summary>
        private void OnSelectedOfferChanged(OrdererCarTypeSelectorItem value)
        {
            try
            {
                // A null selection ends the method at once, so none of the dependent refreshes
                // below run.
                if(value == null)
                {
                    return;
                }

                // The bound time text is refreshed first, then the map, nearby taxis, extra
                // abilities and the offer list, all based on the newly selected value.
                NotifyPropertyChanged(() => SelectedOfferTimeString);
                RedrawPinsOnMapByUIModeAndAbilitiesAndSetMapElementsAsync();
                GetNearTaxiLocationsForFromAddress();
                UpdateAvailableExtraAbilitiesBySelectedOffer();
                UpdateAvailableOffersBySelectedOffer(value);

                // A voucher is selected only when the offer carries one. An offer without a
                // voucher leaves the current voucher selection unchanged.
                if (value.OfferedVoucherId.HasValue)
                {
                    SelectOfferedVoucherById(value.OfferedVoucherId.Value);
                }

                //if selected payment mode is B2B it is necessary to validate the selection according to
                //- offered fare and terms and conditions 
                //- if the selected payment mode is default B2B, it is necessary to validate it only
                //  after the cost center is selected
                if (SelectedPaymentModeItem?.PaymentMode == PaymentModeType.B2B)
                {
                    // Validation runs for any B2B mode that is not the default one, or for the
                    // default B2B mode only once a cost center is filled in. A default B2B mode
                    // with a blank cost center is skipped here.
                    if (IsSelectedPaymentModeDefaultB2B() == false
                            || (IsSelectedPaymentModeDefaultB2B() && !string.IsNullOrWhiteSpace(SelectedPaymentModeItem.B2BPaymentData.CostCenterId)))
                    {
                        ValidateSelectedB2BPaymentMode();
                    }
                }

            }
            catch (Exception exception)
            {
                // Exceptions from any refresh step are sent to the common handler, so a failure in
                // one step skips the steps after it.
                CommonRuntimeErrorHandler.HandleRuntimeException(exception, $"{nameof(MainScreenViewModel)} at {nameof(OnSelectedOfferChanged)}: " +
                    $"Exception occured when selected offer is changed.",
                    "MainScreenViewModelCouldNotSelectOffer");
            }
        }

        private void OnCarOrdered()
        {

            // The car is ordered at once when the next terms activation date is still in the
            // future in UTC, or when the active terms were already accepted. Otherwise the terms
            // flow runs first.
            if (_passengerAppPreferenceCache.PublishedNextTermsAndConditionsActivationDate > DateTime.UtcNow || isActiveTermsAndConditionsAccepted)
            {
                OrderCar();
            }
            else
            {
                // This call is not awaited, so OnCarOrdered returns before the terms processor
                // finishes.
                OrderCarWhenTermsAndConditionsAnswerred();
            }
        }

        private async Task OrderCarWhenTermsAndConditionsAnswerred()
        {
            // A new processor is created on each call, and both handlers are attached before
            // StartAsync so events raised during the start are caught.
            CustomerTermsAndConditionsProcessor termsAndConditionsProcessor = new CustomerTermsAndConditionsProcessor();
            termsAndConditionsProcessor.OnAllTermsAndConditionsAnswerred += TermsAndConditionsProcessor_AllTermsAndConditionsAnswerred;
            termsAndConditionsProcessor.OnNoAnswerrableTermsAndConditions += TermsAndConditionsProcessor_OnNoAnswerrableTermsAndConditions;
            // The origin's service area ID is passed and is null when there is no origin address.
            await termsAndConditionsProcessor.StartAsync(FromAddress?.ServiceAreaId);
        }

        /// <summary>
        /// With nothing for the customer to answer, the order goes ahead directly from this
        /// handler.
        /// </summary>
        private void TermsAndConditionsProcessor_OnNoAnswerrableTermsAndConditions(object sender, EventArgs e)
        {
            //If no terms and condition has to be accepted by customer start ordering
            OrderCar();
        }

        /// <summary>
        /// This handler only sets the flag and does not order. The next OnCarOrdered call then
        /// passes the check and calls OrderCar directly.
        /// </summary>
        private void TermsAndConditionsProcessor_AllTermsAndConditionsAnswerred(object sender, EventArgs e)
        {
            //Car can be ordered only when all the terms and conditions are answered
            isActiveTermsAndConditionsAccepted = true;
        }

        /// <summary>
        /// Check if selected payment mode is DefaultB2B
        /// </summary>
        private bool IsSelectedPaymentModeDefaultB2B()
        {
            // When no default payment mode exists, a Cash item is used in its place, so a missing
            // default never counts as B2B.
            var defaultPaymentModeItem = FinancialLogic.GetDefaultPaymentMode() ??
                new PaymentModeItem() { PaymentMode = PaymentModeType.Cash };

            // Returns true only when both the selected and the default modes are B2B and their
            // asset IDs are equal. For example, selected B2B asset A with default B2B asset A
            // gives true, while a Cash fallback gives false. SelectedPaymentModeItem is
            // dereferenced without a check, so callers must ensure it is set, as the B2B check in
            // OnSelectedOfferChanged does.
            return SelectedPaymentModeItem.PaymentMode == PaymentModeType.B2B 
                && defaultPaymentModeItem != null 
                && defaultPaymentModeItem.PaymentMode == PaymentModeType.B2B 
                && defaultPaymentModeItem.B2BPaymentData.AssetId.Equals(SelectedPaymentModeItem.B2BPaymentData.AssetId);
        }
        #endregion Methods
    }
}
