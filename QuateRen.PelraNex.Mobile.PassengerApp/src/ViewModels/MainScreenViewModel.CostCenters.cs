/*
 * Reconciles the passenger's payment choice (cash, card or B2B) with the selected voucher and cost
 * center, and also handles favourite-address selection, tariff refresh and route-planner entry on
 * the main screen. A user's payment choice enters through OnPaymentModeAndVoucherSelectedByUser,
 * which branches on the mode; for B2B it asks GetCostCentersForB2BPaymentMode and, if that returns
 * true, runs ValidateSelectedB2BPaymentMode. The cost center chooser modal reports back through
 * OnCostCenterSelected, which writes the chosen name into SelectedPaymentModeItem.B2BPaymentData
 * and validates again. Whenever a choice cannot be kept, the code falls back to cash by executing
 * OnPaymentModeSelectedCommand with the first Cash item of AvailablePaymentModes. All of these
 * methods read and write the shared SelectedPaymentModeItem and SelectedVoucher, and validation
 * also reads SelectedOffer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QuateRen.PelraNex.Mobile.Common;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase;
using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices.Sensors;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;

public partial class MainScreenViewModel : ViewModel
{
    /// <summary>
    /// Returns true only when a chooser modal was pushed, so the caller knows a selection is still
    /// pending; returns false when a cost center was set automatically or none is needed. For
    /// example, CostCenters ["A"] with custom entry disallowed sets "A" and returns false, while
    /// ["A","B"] pushes the chooser and returns true.
    /// </summary>
    private async Task<bool> ShowCostCenterChooserIfNecessaryAsync(GetCostCentersAPIResponse apiResponse)
    {
        // A null list and an empty list both skip this block and fall through to the custom-entry
        // check below.
        if (apiResponse.CostCenters != null && apiResponse.CostCenters.Count > 0)
        {
            //Only 1 is available, its what we can choose, but custom add is not allowed.
            if (apiResponse.CostCenters.Count == 1 && !apiResponse.IsCustomCostCenterAllowed)
            {
                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(ShowCostCenterChooserIfNecessaryAsync)}: Selecting the only one costcenter automatically: {apiResponse.CostCenters.First()}.");

                // The sole cost center is written directly into the B2B data without opening the
                // chooser and without calling ValidateSelectedB2BPaymentMode here.
                SelectedPaymentModeItem.B2BPaymentData.CostCenterId = apiResponse.CostCenters.First();
                return false;
            }
                

            MobileLogger.Instance.LogInfo("MainScreenViewModel at ShowCostCenterChooserIfNecessaryAsync: More than one CostCenters are available or dynamic cost center add allowed, displaying a cost center chooser.");

            await Navigation.PushModalAsync<CostCenterChooserViewModel>((vm, v) =>
            {
                // Every name becomes an unselected, non-dynamic UICostCenter. OnCostCenterSelected
                // is passed as the callback, so the result of the modal comes back through that
                // method rather than through this await.
                vm.Initialize(apiResponse.CostCenters?.Select(z => new UICostCenter { Name = z, IsSelected = false, IsDynamic = false }).ToList(), null, apiResponse.IsCustomCostCenterAllowed, apiResponse.IsCostCenterRequired, OnCostCenterSelected);

            }, true, null);

            return true;
        }

        //If no available list, but custom cost center add allowed.
        if (apiResponse.IsCustomCostCenterAllowed)
        {
            MobileLogger.Instance.LogInfo("MainScreenViewModel at ShowCostCenterChooserIfNecessaryAsync: No costcenters available for choose, but dynamic costcenter add is allowed.");

            await Navigation.PushModalAsync<CostCenterChooserViewModel>((vm, v) =>
            {
                // An empty list is passed, so the chooser only offers entering a custom cost
                // center.
                vm.Initialize(new List<UICostCenter>(), null, apiResponse.IsCustomCostCenterAllowed, apiResponse.IsCostCenterRequired, OnCostCenterSelected);
            }, true, null);

            return true;
        }

        // Reached only when no cost centers were returned and custom entry is not allowed, so
        // there is nothing to choose.
        MobileLogger.Instance.LogInfo("MainScreenViewModel at ShowCostCenterChooserIfNecessaryAsync: No CostCenters need to select.");

        return false;
    }
        
    /// <summary>
    /// Callback from the cost center chooser modal; it runs after the modal has produced a result,
    /// not within ShowCostCenterChooserIfNecessaryAsync.
    /// </summary>
    private void OnCostCenterSelected(UICostCenter selectedCostCenter)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OnCostCenterSelected)}: CostCenter selected: {selectedCostCenter.ToDebugString()}");
            // A null selection means no cost center was chosen, and the payment mode is switched
            // to cash through the command. If AvailablePaymentModes has no Cash item,
            // FirstOrDefault passes null to the command.
            if (selectedCostCenter == null)
            {
                OnPaymentModeSelectedCommand?.Execute(AvailablePaymentModes.FirstOrDefault(z => z.PaymentMode == CommonMobileEnumValues.PaymentModeType.Cash));
                return;
            }
               

            SelectedPaymentModeItem.B2BPaymentData.CostCenterId = selectedCostCenter?.Name;

            // The returned task is not awaited, so this method returns before the availability
            // check finishes; exceptions inside it are handled by that method's own catch.
            ValidateSelectedB2BPaymentMode();
        }
        catch (Exception exception)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(exception, "MainScreenViewModel at OnCostCenterSelected: Could not handle cost center selection, exception occured.", "PaymentSelectorViewModelErrorOnSelectCostCenter");
        }
    }
    /// <summary>
    /// Runs the mode-specific checks first, then a separate voucher check, so any voucher cleared
    /// in the first part is already null when the second part runs.
    /// </summary>
    private async Task OnPaymentModeAndVoucherSelectedByUser()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OnPaymentModeAndVoucherSelectedByUser)}: Payment mode, and voucher had selected from {nameof(MainScreenViewModel)}. {nameof(SelectedPaymentModeItem)}: {SelectedPaymentModeItem}, {nameof(SelectedVoucher)}: {SelectedVoucher}.");

            if (SelectedPaymentModeItem != null)
            {
                // Cash and a voucher are not kept together: the voucher is cleared before the
                // alert is shown.
                if (SelectedPaymentModeItem.PaymentMode == CommonMobileEnumValues.PaymentModeType.Cash)
                {
                    if (SelectedVoucher != null)
                    {
                        MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OnPaymentModeAndVoucherSelectedByUser)}: The user selected cash payment, and voucher too. Nulling SelectedVoucher");
                        SelectedVoucher = null;
                        _ = await DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelVoucherAlertTitle"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelVoucherAlertBody"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelVoucherAlertConfirm"));
                    }
                }
                else if (SelectedPaymentModeItem.PaymentMode == CommonMobileEnumValues.PaymentModeType.Card)
                {
                    if (AvailableBankCards != null)
                    {
                        // The card item is kept only if its LocalID matches a card in
                        // AvailableBankCards; otherwise the mode falls back to cash and the
                        // voucher is dropped.
                        if (AvailableBankCards.FirstOrDefault(z => z.LocalID == SelectedPaymentModeItem.LocalID) == null)
                        {
                            MobileLogger.Instance.LogError($"{nameof(MainScreenViewModel)} at {nameof(OnPaymentModeAndVoucherSelectedByUser)}: Could not find bankcard in {nameof(AvailableBankCards)} with local id: {SelectedPaymentModeItem.LocalID}. Setting payment mode to cash.");
                            OnPaymentModeSelectedCommand?.Execute(AvailablePaymentModes.FirstOrDefault(z => z.PaymentMode == CommonMobileEnumValues.PaymentModeType.Cash));
                            SelectedVoucher = null;
                            _ = await DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelCouldNotSetPaymentModeTitle"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelCouldNotSetPaymentModeBody"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelVoucherAlertConfirm"));
                        }
                    }
                    else
                    {
                        // With no bank card list at all, the card choice cannot be checked, so
                        // cash is selected.
                        OnPaymentModeSelectedCommand?.Execute(AvailablePaymentModes.FirstOrDefault(z => z.PaymentMode == CommonMobileEnumValues.PaymentModeType.Cash));
                        MobileLogger.Instance.LogWarning($"{nameof(MainScreenViewModel)} at {nameof(OnPaymentModeAndVoucherSelectedByUser)}: Payment mode was: {SelectedPaymentModeItem.PaymentMode}, but the {nameof(AvailableBankCards)} was null.");
                    }
                }
                else if (SelectedPaymentModeItem.PaymentMode == CommonMobileEnumValues.PaymentModeType.B2B)
                {
                    MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OnPaymentModeAndVoucherSelectedByUser)}: Setting selected paymentmode to B2B payment");

                    if (SelectedVoucher != null)
                    {
                        MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OnPaymentModeAndVoucherSelectedByUser)}: The user selected B2B payment, and voucher too. Nulling SelectedVoucher");
                        SelectedVoucher = null;
                        _ = await DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelVoucherAlertTitle"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelVoucherAlertBody"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelVoucherAlertConfirm"));
                    }

                    //Validate payment mode (assetid and customer id and costcenter id.)
                    if (await GetCostCentersForB2BPaymentMode())
                    {
                        await ValidateSelectedB2BPaymentMode();
                    }
                }
                else
                {
                    MobileLogger.Instance.LogWarning($"{nameof(MainScreenViewModel)} at {nameof(OnPaymentModeAndVoucherSelectedByUser)}: Unhandled payment mode: {nameof(SelectedPaymentModeItem)}: {SelectedPaymentModeItem?.ToDebugString()}");
                }
            }
            else
            {
                MobileLogger.Instance.LogWarning($"{nameof(MainScreenViewModel)} at {nameof(OnPaymentModeAndVoucherSelectedByUser)}: SelectedPaymentModeItem was null.");
            }

            //Check if actually available voucher exists.
            if (SelectedVoucher != null && SelectedPaymentModeItem.PaymentMode == CommonMobileEnumValues.PaymentModeType.Card)
            {
                if (AvailableVouchers != null)
                {
                    // The id is saved first because SelectedVoucher becomes null on the next line
                    // when no match is found, and the log message still needs it.
                    var selectedVoucherLocalId = SelectedVoucher.LocalID;
                    SelectedVoucher = AvailableVouchers.FirstOrDefault(z => z.LocalID == SelectedVoucher.LocalID);

                    if (SelectedVoucher == null)
                    {
                        MobileLogger.Instance.LogError($"{nameof(MainScreenViewModel)} at {nameof(OnPaymentModeAndVoucherSelectedByUser)}: Could not find voucher in {nameof(AvailableVouchers)} with local id: {selectedVoucherLocalId}. Nulling selectedVoucher.");
                        SelectedVoucher = null;
                        // The dialog is not awaited; the method returns right after starting it.
                        DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelCouldNotSetVoucherTitle"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelCouldNotSetVoucherContent"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelVoucherAlertConfirm"));
                        return;
                    }
                }
            }
            else if (SelectedVoucher != null)
            {
                // Any mode other than Card that still has a voucher reaches here; the voucher is
                // cleared and an alert is started without awaiting it.
                _ = DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PaymentModeSelectorViewModelNoVoucherForCashPaymentTitle"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PaymentModeSelectorViewModelNoVoucherForCashPaymentContent"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PaymentModeSelectorViewModelNoVoucherForCashPaymentOk"));
                SelectedVoucher = null;
            }

        }
        catch (Exception exception)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(exception, $"{nameof(MainScreenViewModel)} at {nameof(OnPaymentModeAndVoucherSelectedByUser)}: Exception occured at setting the selected payment mode and selected voucher from MainScreenViewModel", "MainScreenViewModelCouldNotSetSelectedPaymentModeOrVoucher");
        }

    }
    /// <summary>
    /// Asks the payment API whether the B2B asset can pay the current offer's highest fare with the
    /// chosen cost center, and falls back to cash if the response is rejected.
    /// </summary>
    private async Task ValidateSelectedB2BPaymentMode()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(ValidateSelectedB2BPaymentMode)}: Validating B2B Payment mode: {SelectedPaymentModeItem.B2BPaymentData.ToDebugString()}");

            //Check if needed.
            if (SelectedPaymentModeItem.PaymentMode != CommonMobileEnumValues.PaymentModeType.B2B)
            {
                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(ValidateSelectedB2BPaymentMode)}: Selected payment mode was not B2B.");
                return;
            }

            if (SelectedPaymentModeItem.B2BPaymentData == null)
            {
                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(ValidateSelectedB2BPaymentMode)}: The B2BPaymentData was null.");
                return;
            }
                

            // await cannot appear inside a lock statement, so the lock is held only for this null
            // check, and the API call below runs after the lock is released.
            lock (_offerLockObject)
            {
                if (SelectedOffer == null)
                {
                    MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(ValidateSelectedB2BPaymentMode)}: There is no offer.");
                    return;
                }
    
            }

            // The request sends the mapped asset type, the asset id,
            // SelectedOffer.HighestOfferedFare, the cost center id and the phone number cached in
            // preferences.
            var apiResult = await _paymentAPIService.CheckPaymentAvailability(SelectedPaymentModeItem.B2BPaymentData.Type.MapToPaymentAssetType(), SelectedPaymentModeItem.B2BPaymentData.AssetId, SelectedOffer.HighestOfferedFare, SelectedPaymentModeItem.B2BPaymentData.CostCenterId, _passengerAppPreferenceCache.PhoneNumber);
                 
            // When HandleApiResponse returns false, the B2B choice is replaced with the first Cash
            // item.
            if(!await APIResponseHandler.HandleApiResponse(apiResult))
            {
                OnPaymentModeSelectedCommand.Execute(AvailablePaymentModes.FirstOrDefault(z => z.PaymentMode == CommonMobileEnumValues.PaymentModeType.Cash));
            }
        }
        catch (Exception exception)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(exception, $"{nameof(MainScreenViewModel)} at {nameof(ValidateSelectedB2BPaymentMode)}: B2B Payment validation failed, exception occured", "MainScreenViewModelErrorOnValidate");
        }
    }
    /// <summary>
    /// Declared async void, so callers cannot await it, and every exception must be caught inside.
    /// </summary>
    private async void OnSelectedFavouriteAddressChanged()
    {
        try
        {
            if (SelectedFavouriteAddress == null)
                return;

            // GPS correction is stopped before the destination is replaced.
            StopGpsCorrection();

            await LockUserInterfaceAsync();
            MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OnSelectedFavouriteAddressChanged)}: Handling Favourite address selecting for To Address. {nameof(SelectedFavouriteAddress)}: {SelectedFavouriteAddress?.ToDebugString()}.");

            // The favourite's coordinates are reverse geocoded to build a full address object for
            // the destination.
            UIAddress newToAddres = await GeoLogic.ReverseGeocodeAddress(new Location(SelectedFavouriteAddress.Address.Coordinates.Latitude, SelectedFavouriteAddress.Address.Coordinates.Longitude));

            if (newToAddres != null)
            {
                newToAddres.ClientCustomName = SelectedFavouriteAddress.ClientCustomName;
                // The geocoded address keeps the favourite's custom name, and its coordinates are
                // replaced with the favourite's stored coordinates rather than the geocoded ones.
                newToAddres.Address.Coordinates = SelectedFavouriteAddress.Address.Coordinates;

                ToAddress = newToAddres;

                if (ToAddress != null && FromAddress != null)
                {
                    // An offer is requested only once both the start and the destination are set;
                    // GetOfferAsync is called without awaiting it.
                    ChangeUIMode(PassengerAppEnumValues.MainScreenViewUIMode.CarTypeSelector);
                    GetOfferAsync();
                }
            }

            // Cleared after handling, whether or not geocoding returned an address; a null value
            // returns at the top of this method, so the reset does not repeat the work.
            SelectedFavouriteAddress = null;

        }
        catch (Exception exception)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(exception, $"{nameof(MainScreenViewModel)} at {nameof(OnSelectedFavouriteAddressChanged)}: Exception occured at setting to address from favourite address. {nameof(SelectedFavouriteAddress)}: {SelectedFavouriteAddress?.ToDebugString()}.", InternetErrorTryAgainKey);
        }
        finally
        {
            // finally runs on every exit from try, including the early return on a null selection
            // before the interface was locked. The unlock task is not awaited.
            _ = UnlockUserInterfaceAsync();
        }
    }
    /// <summary>
    /// Copies the tariff from the preference cache onto the view model. A null tariff is still
    /// assigned and only logged as a warning.
    /// </summary>
    private void UpdateCurrentTariff()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(UpdateCurrentTariff)}: Updating current tariff from {nameof(_passengerAppPreferenceCache)}.");
            var tariff = _passengerAppPreferenceCache.ActualTariff;
            if (tariff == null)
                MobileLogger.Instance.LogWarning($"{nameof(MainScreenViewModel)} at {nameof(UpdateCurrentTariff)}: The tarrif in the {nameof(_passengerAppPreferenceCache)} was null!");

            CurrentTariff = tariff;

            MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(UpdateCurrentTariff)}: Sucessed updating. {CurrentTariff?.ToDebugString()}.");
        }
        catch (Exception exception)
        {
            MobileLogger.Instance.LogException(exception, $"{nameof(MainScreenViewModel)} at {nameof(UpdateCurrentTariff)}: Could not update the current tariff on viewmodel, exception occured.");
        }
    }
    /// <summary>
    /// Opens the route planner with the destination entry focused.
    /// </summary>
    private void OnToAddressBubbleTapped(object obj)
    {
        OpenRoutePlanner(PassengerAppEnumValues.RoutePlannerFocusMode.ToAddressEntry);
    }
    /// <summary>
    /// Opens the route planner with the start entry focused.
    /// </summary>
    private void OnFromAddressBubbleTapped(object obj)
    {
        OpenRoutePlanner(PassengerAppEnumValues.RoutePlannerFocusMode.FromAddressEntry);
    }
    /// <summary>
    /// Reloads the favourite places from the local database after the manager modal closes, so
    /// changes made there become visible on the main screen.
    /// </summary>
    private void OnFavouritePlaceManagerExited()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OnFavouritePlaceManagerExited)}: The favourite place manager modal has been closed, refreshing favourite places on {nameof(MainScreenViewModel)}.");

            // The call is not awaited, so this catch sees only exceptions thrown before it
            // returns.
            SetAvailableFavouritePlacesFromLocalDatabaseAsync();
        }
        catch (Exception exception)
        {
            MobileLogger.Instance.LogException(exception, $"{nameof(MainScreenViewModel)} at {nameof(OnFavouritePlaceManagerExited)}: Could not handle favourite place manager exit, exception occured.");
        }
    }
}
