/*
 * Drives a modal screen for creating a preorder. Initialize seeds a draft UIPreorder with times,
 * payment modes and abilities, and the commands let the user pick addresses and a payment mode
 * through further modals and popups that write back into that draft. Saving runs ValidatePreorder,
 * gathers the selected ability ids and, for B2B payment, asks the server for cost centers,
 * possibly showing a chooser and waiting for its answer, before sending CreatePreorder. A
 * successful response closes the modal and invokes the callback passed to Initialize. The
 * _isSaving flag is the shared state that keeps saves from overlapping.
 */
namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    using QuateRen.PelraNex.Mobile.Common.Entities;
    using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
    using QuateRen.PelraNex.Mobile.Common.IOC;
    using QuateRen.PelraNex.Mobile.Common.Logging;
    using QuateRen.PelraNex.Mobile.Common.Managers;
    using QuateRen.PelraNex.Mobile.Common.UIHelpers;
    using QuateRen.PelraNex.Mobile.Common.ViewModels;
    using QuateRen.PelraNex.Mobile.Common.Views;
    using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
    using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
    using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
    using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
    using QuateRen.PelraNex.Mobile.PassengerApp.Service;
    using QuateRen.PelraNex.ServiceData.DTOs.B2BPayment;
    using QuateRen.PelraNex.ServiceData.DTOs.Common;
    using Microsoft.Maui.ApplicationModel;
    using Microsoft.Maui.Controls;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using CommonEnum = QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;
    using QuateRen.PelraNex.Mobile.PassengerApp.Constans;

    /// <summary>
    /// Initialize must be called after construction, because Preorder, PaymentModes and Abilities
    /// stay null until then and the commands read them.
    /// </summary>
    public class PreorderEditorViewModel : ViewModel
    {
        #region Custom exceptions
        /// <summary>
        /// Thrown only from GetCostCenterNameForB2bPaymentMode and caught by its own handler in
        /// SavePreorder, so a missing required cost center shows a validation dialog instead of
        /// going to the generic runtime error handler.
        /// </summary>
        private class CostCenterNotSelectedException : Exception
        {
            public CostCenterNotSelectedException() : base("CostCenter not selected, but required")
            {
            }
        }
        #endregion

        #region Commands
        private Command _savePreorderCommand;
        /// <summary>
        /// The command is always enabled. Repeat taps are ignored while a save is already running,
        /// including during validation and cost center selection.
        /// </summary>
        public Command SavePreorderCommand => _savePreorderCommand ??= new Command(
            execute: () => { SavePreorder(); },
            canExecute: () => { return true; });


        private Command _onBackButtonPressedCommand;
        /// <summary>
        /// Closing through the back button also runs CloseModal, so the callback from Initialize
        /// fires on cancel as well as after a successful save.
        /// </summary>
        public Command OnBackButtonPressedCommand => _onBackButtonPressedCommand ??= new Command(
            execute: () => { CloseModal(); });

        Command _openAddressSelectorFromAddressComand;
        /// <summary>
        /// Both address commands share OpenAddressSelector, and the flag decides which end of the
        /// trip the chosen address is written to.
        /// </summary>
        public Command OpenAddressSelectorFromAddressComand => _openAddressSelectorFromAddressComand ??= new Command(
            execute: () => { OpenAddressSelector(fromAddress: true); });

        Command _openAddressSelectorToAddressComand;
        public Command OpenAddressSelectorToAddressComand => _openAddressSelectorToAddressComand ??= new Command(
            execute: () => { OpenAddressSelector(fromAddress: false); });

        Command _openPaymentModeSelectorComand;
        public Command OpenPaymentModeSelectorComand => _openPaymentModeSelectorComand ??= new Command(
            execute: () => { OpenPaymentModeSelector(); });
        #endregion

        #region Members
        /// <summary>
        /// Stored by Initialize and invoked by CloseModal after the modal is popped, so the opening
        /// screen can react once this editor is gone.
        /// </summary>
        Action _callBackAction;
        private readonly CustomerOrderAPIService _customerOrderApiService;
        private readonly PaymentAPIService _paymentAPIService;
        private readonly PassengerAppPreferenceCache _passengerAppPreferenceCache;
        /// <summary>
        /// Set at the start of SavePreorder and cleared in its finally block, so a second tap
        /// returns at once instead of starting another validation, lookup or request.
        /// </summary>
        private bool _isSaving;
        #endregion

        /// <summary>
        /// Services come from the IOC container here; all screen state is set later by Initialize.
        /// </summary>
        public PreorderEditorViewModel()
        {
            _customerOrderApiService = Resolver.Resolve<CustomerOrderAPIService>();
            _paymentAPIService = Resolver.Resolve<PaymentAPIService>();
            _passengerAppPreferenceCache = Resolver.Resolve<PassengerAppPreferenceCache>();
        }

        /// <summary>
        /// Both collections are copied into new ObservableCollections, and a null argument leaves
        /// the matching property null rather than an empty list.
        /// </summary>
        public void Initialize(Action callbackAction, IEnumerable<PaymentModeItem> paymentModes, IEnumerable<MultiAbilityItem> abilities)
        {
            _callBackAction = callbackAction;
            // PreorderTime starts at the current moment, while PreorderTimeSpan is the time of day
            // 32 minutes ahead, so at 14:00 the time field shows 14:32.
            Preorder = new UIPreorder()
            {
                PreorderTime = DateTime.Now,
                PreorderTimeSpan = DateTime.Now.AddMinutes(32).TimeOfDay
            };
            PaymentModes = paymentModes != null ? new ObservableCollection<PaymentModeItem>(paymentModes) : null;
            Abilities = abilities != null ? new ObservableCollection<MultiAbilityItem>(abilities) : null;
            // These bounds are computed once from the time Initialize runs and do not move while
            // the screen is open, so ValidatePreorder checks the chosen time against the clock
            // again at save.
            MinimumPreorderTime = DateTime.Now.AddMinutes(PassengerAppConstans.PreorderMinTimePassThresholdInMinutes);
            MaximumPreorderTime = DateTime.Now.AddDays(30);

            // The stored default payment mode wins; otherwise the Cash item in the list is used,
            // and if neither exists the selection stays null and validation will block saving.
            Preorder.SelectedPaymentModeItem = FinancialLogic.GetDefaultPaymentMode() ?? PaymentModes?.FirstOrDefault(z => z.PaymentMode == CommonEnum.PaymentModeType.Cash);
        }

        #region Private methods
        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, showing one translated alert
        /// for it and returning false; true means every check passed.
        /// </summary>
        bool ValidatePreorder()
        {
            if (Preorder == null)
            {
                DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_PreorderEditor_ValidationError_Title"),
                   TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_PreorderEditor_ValidationError_PreorderNull"),
                   TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_PreorderEditor_ValidationError_Confirm"));

                return false;
            }
            if (Preorder.FromAddress == null)
            {
                DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_PreorderEditor_ValidationError_Title"),
                   TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_PreorderEditor_ValidationError_FromAddress"),
                   TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_PreorderEditor_ValidationError_Confirm"));
                return false;
            }
            if (Preorder.ToAddress == null)
            {
                DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_PreorderEditor_ValidationError_Title"),
                   TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_PreorderEditor_ValidationError_ToAddress"),
                   TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_PreorderEditor_ValidationError_Confirm"));
                return false;
            }
            if (Preorder.SelectedPaymentModeItem == null)
            {
                DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_PreorderEditor_ValidationError_Title"),
                   TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_PreorderEditor_ValidationError_PaymentMode"),
                   TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_PreorderEditor_ValidationError_Confirm"));
                return false;
            }
            // A time is rejected once it lies more than the threshold in the past: with a
            // threshold of T minutes, a PreorderTime T+1 minutes before now fails, while one T-1
            // minutes before now passes.
            if (Preorder.PreorderTime.AddMinutes(PassengerAppConstans.PreorderMinTimePassThresholdInMinutes) < DateTime.Now)
            {
                DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_PreorderEditor_ValidationError_Title"),
                   TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_PreorderEditor_ValidationError_Time") + 30,
                   TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_PreorderEditor_ValidationError_Confirm"));
                return false;
            }
            // At most one selected ability of the Common type is allowed: two selected Common
            // items give a count of 2 and fail. With Abilities null the lifted comparison against
            // 1 is false, so the check passes.
            if (Abilities?.Where(z => (PassengerAppEnumValues.AbilityType)z.AbilityType == PassengerAppEnumValues.AbilityType.Common && z.IsSelected)?.Count() > 1)
            {
                DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_PreorderEditor_ValidationError_Title"),
                   TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_PreorderEditor_ValidationError_CarAbility"),
                   TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_PreorderEditor_ValidationError_Confirm"));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Steps run validate, collect abilities, resolve the B2B cost center, lock the UI, send,
        /// then close on success; the UI is locked only after the cost center chooser, so that
        /// modal stays usable.
        /// </summary>
        async Task SavePreorder()
        {
            if (_isSaving)
            {
                return;
            }
            _isSaving = true;
            try
            {
                // An early return still passes through finally, so _isSaving is cleared and
                // UnlockUserInterfaceAsync runs even though the UI was never locked.
                if (!ValidatePreorder())
                {
                    return;
                }
                // Stores the ServerIDs of every selected ability, or null when Abilities is null;
                // this list is what CreatePreorder receives as abilities.
                Preorder.SelectedAbilityIds = Abilities?.Where(k => k.IsSelected)?.Select(z => z.ServerID)?.ToList();

                // Only B2B payment needs a cost center; this call may show a chooser and wait for
                // it, and may throw CostCenterNotSelectedException, which skips the request
                // entirely.
                if (Preorder.SelectedPaymentModeItem.PaymentMode == CommonEnum.PaymentModeType.B2B)
                {
                    // Try to get all costcenters from server
                    var costCenterName = await GetCostCenterNameForB2bPaymentMode(Preorder.SelectedPaymentModeItem.B2BPaymentData);
                    Preorder.SelectedPaymentModeItem.B2BPaymentData.CostCenterId = costCenterName;
                }

                await LockUserInterfaceAsync();

                // Payment-specific arguments are filled only for their own mode: simplePayRegId
                // carries the item's ServerID only for Card, the three b2b values only for B2B,
                // and voucherId is always null.
                var result = await _customerOrderApiService.CreatePreorder(
                    preorderTimeUtc: Preorder.PreorderTimeUtc,
                    from: Preorder.FromAddress.Address,
                    to: Preorder.ToAddress.Address,
                    paymentType: EnumMapper.MapPaymentModeToPaymentType(Preorder.SelectedPaymentModeItem.PaymentMode),
                    noteToDriver: Preorder.NoteToDriver,
                    simplePayRegId: Preorder.SelectedPaymentModeItem.PaymentMode == CommonEnum.PaymentModeType.Card
                             ? Preorder.SelectedPaymentModeItem.ServerID
                             : null,
                    abilities: Preorder.SelectedAbilityIds,
                    voucherId: null,
                    fromPoiId: Preorder.FromAddress.PointOfInterestId,
                    toPoiId: Preorder.ToAddress.PointOfInterestId,
                    b2bAssetId: Preorder.SelectedPaymentModeItem.PaymentMode == CommonEnum.PaymentModeType.B2B ? Preorder.SelectedPaymentModeItem.B2BPaymentData.AssetId : null,
                    b2bCostCenterName: Preorder.SelectedPaymentModeItem.PaymentMode == CommonEnum.PaymentModeType.B2B ? Preorder.SelectedPaymentModeItem.B2BPaymentData.CostCenterId : null,
                    b2bAssetType: Preorder.SelectedPaymentModeItem.PaymentMode == CommonEnum.PaymentModeType.B2B ? CommonMobileMappers.MapB2BPaymentOptionTypeToCustomerAssetType(Preorder.SelectedPaymentModeItem.B2BPaymentData.Type) : null);

                // The modal closes only when the response handler reports success; otherwise the
                // editor stays open with the user's input intact.
                if (await APIResponseHandler.HandleApiResponse(result))
                {
                    await CloseModal();
                }
            }
            catch (CostCenterNotSelectedException ex)
            {
                // Validation error: Cost center not selected, but required
                MobileLogger.Instance.LogInfo($"PreorderEditorViewModel at SavePreorder: User didnt selected costcenter, but its required.");
                await DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_PreorderEditor_ValidationError_Title"),
                   TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_PreorderEditor_ValidationError_CostCenter"),
                   TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_PreorderEditor_ValidationError_Confirm"));

            }
            catch (Exception e)
            {
                // Any other failure, including errors from the cost center lookup or the request
                // itself, is passed to the shared runtime handler with its translation key.
                CommonRuntimeErrorHandler.HandleRuntimeException(e, $"PreorderEditorViewModel at SavePreorder: Could not get preorders, exception occured.", "BirdieV2_PreorderList__ErrorSavePreorder");
            }
            finally
            {
                // Clearing the flag before unlocking lets the user save again as soon as the UI is
                // released.
                _isSaving = false;
                await UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Called both after a successful save and from the back button command.
        /// </summary>
        async Task CloseModal()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"PreorderEditorViewModel at CloseModal: Closing modal");
                // The pop is dispatched through the application dispatcher, and the callback runs
                // only after the awaited dispatch completes.
                await Application.Current?.Dispatcher?.DispatchAsync(() => Navigation?.PopModalAsync());
                _callBackAction?.Invoke();
            }
            catch (Exception e)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(e, $"PreorderEditorViewModel at CloseModal: Exception occured at closing PreorderEditorViewModel modal.", "ErrorClose");
            }
        }

        /// <summary>
        /// The method returns once the selector is pushed; the chosen address arrives later through
        /// the callback given to the selector.
        /// </summary>
        async Task OpenAddressSelector(bool fromAddress)
        {
            try
            {
                MobileLogger.Instance.LogInfo($"PreorderEditorViewModel at OpenAddressSelector: Opening address selector");
                await Navigation.PushModalAsync<AutoCompleteSelectorViewModel>(
                    activateAction: (vm, v) =>
                    {
                        // The current address for the chosen end is passed as predefinedAddress,
                        // so reopening the selector starts from the previous choice.
                        vm.Initalize(
                            callBackAction: (AddressServiceArea address) =>
                            {
                                try
                                {
                                    if (fromAddress)
                                    {
                                        // The selected address is wrapped with its own
                                        // ServiceAreaId before replacing the draft's address.
                                        Preorder.FromAddress = new UIAddress(address, address.ServiceAreaId);
                                    }
                                    else
                                    {
                                        Preorder.ToAddress = new UIAddress(address, address.ServiceAreaId);
                                    }
                                }
                                catch (Exception e)
                                {
                                    // Errors inside the callback are handled here because the
                                    // callback runs after OpenAddressSelector has already
                                    // returned, so its outer catch no longer applies.
                                    CommonRuntimeErrorHandler.HandleRuntimeException(e, "PreorderEditorViewModel at OpenAddressSelector: Could not set selected address, exception occured",
                                        "BirdieV2_PreorderEditor_Error_SetSelectedAddress");
                                }
                            },
                            predefinedAddress: fromAddress ? Preorder?.FromAddress?.Address : Preorder?.ToAddress?.Address);
                    });
            }
            catch (Exception e)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(e, "PreorderEditorViewModel at OpenAddressSelector: Could not display address selector, exception occured", "BirdieV2_PreorderEditor_Error_OpenAddressSelector");
            }
        }

        /// <summary>
        /// If PaymentModes is null, the Select call throws and the error handler below reports it
        /// instead of showing a popup.
        /// </summary>
        async Task OpenPaymentModeSelector()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"PreorderEditorViewModel at OpenPaymentModeSelector: Opening payment mode selector");
                // Each label lines up by index with PaymentModes: a Card item shows its Name with
                // its CardNumber in parentheses, every other item shows its HeaderString.
                PaymentModeItem result = await DialogHelper.DisplayDynamicPopup<PaymentModeItem>(
                    title: TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_PreorderEditor_PaymentMode_Title"),
                    description: TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_PreorderEditor_PaymentMode_Description"),
                    values: PaymentModes,
                    selectionDescriptions: PaymentModes.Select(z => z.PaymentMode == CommonEnum.PaymentModeType.Card ? $"{z.Name} ({z.CardNumber})" : z.HeaderString).ToArray()
                    );
                // Whatever the popup returns replaces the current selection directly.
                Preorder.SelectedPaymentModeItem = result;
            }
            catch (Exception e)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(e, "PreorderEditorViewModel at OpenPaymentModeSelector: Could not display payment mode selector, exception occured",
                    "BirdieV2_PreorderEditor_Error_PaymentModeSelectorOpen");
            }
        }

        /// <summary>
        /// Requests the server to retrieve all costcenters that can be selected by the given b2b user.
        /// This includes dynamic cost center addition.
        /// If there is only one costcenter (and dynamic is not allowed), selects selected costcenter name automatically.
        /// If multiple costcenters or additional input allowed, displays a costcenter chooser.
        /// </summary>
        /// <param name="b2BPaymentData">The b2b payment data of selected payment mode</param>
        /// <returns></returns>
        async ValueTask<string> GetCostCenterNameForB2bPaymentMode(UIB2BPaymentData b2BPaymentData)
        {
            // SavePreorder stores whatever is returned here into the B2B data's CostCenterId.
            if (b2BPaymentData == null)
            {
                // No payment mode available (for example: B2B payment mode is requested but no B2B asset is added)
                return null;
            }

            MobileLogger.Instance.LogInfo($"PreorderEditorViewModel at GetCostCentersAPIResponse: Getting CostCenters for b2b payment mode.");
            GetCostCentersAPIResponse apiResponse = await _paymentAPIService.GetCostCentersByB2BAssetIdAndPhoneNumber(
                paymentAssetType: CommonMobileMappers.MapToPaymentAssetType(b2BPaymentData.Type),
                phoneNumber: _passengerAppPreferenceCache.PhoneNumber,
                b2bPaymentOptionAssetId: b2BPaymentData.AssetId);

            // When the response handler reports failure, the method skips all cost center logic
            // and returns null at the end, so no required-check exception is raised on that path.
            if (await APIResponseHandler.HandleApiResponse(apiResponse))
            {
                // Only logged here; nothing in this method acts on the PIN requirement.
                if (apiResponse.IsPINCodeNeeded)
                {
                    MobileLogger.Instance.LogInfo($"PreorderEditorViewModel at GetCostCenterNameForB2bPaymentMode: PIN Code will be required for this B2B payment mode.");
                }

                // This is a sentinel meaning the chooser has not answered yet. It has to differ
                // from null, because null is a valid answer meaning the user chose nothing, and
                // the wait loops below tell the two cases apart. When no chooser is shown and the
                // final else branch is taken, the value is reset to null.
                string selectedCostCenter = "<no result>";

                // Three cases: a non-empty list, an empty or missing list with custom entry
                // allowed, and neither. One listed name with no custom entry returns at once and
                // bypasses the required check, since a name is always present then.
                if (apiResponse.CostCenters != null && apiResponse.CostCenters.Count > 0)
                {
                    if (apiResponse.CostCenters.Count == 1 && !apiResponse.IsCustomCostCenterAllowed)
                    {
                        // Only one CostCenter is available, no custom CC allowed, select the default
                        MobileLogger.Instance.LogInfo($"{nameof(PreorderEditorViewModel)} at {nameof(GetCostCenterNameForB2bPaymentMode)}: Selecting the only one costcenter automatically: {apiResponse.CostCenters.First()}.");
                        return apiResponse.CostCenters.First();
                    }
                    else
                    {
                        // More than one CostCenter is available, or no CostCenters available, but dynamic is allowed
                        // Display a CostCenter chooser
                        MobileLogger.Instance.LogInfo($"PreorderEditorViewModel at GetCostCenterNameForB2bPaymentMode: More than one CostCenters are available or dynamic cost center add allowed, displaying a cost center chooser.");
                        // Entries start unselected and non-dynamic with no preselection, so the
                        // user always picks explicitly; the callback writes the choice's Name, or
                        // null, into the local that the loop below watches.
                        await base.Navigation.PushModalAsync<CostCenterChooserViewModel>(
                            activateAction: (vm, v) =>
                            {
                                vm.Initialize(costCenters: apiResponse.CostCenters?.Select(z =>
                                new UICostCenter()
                                {
                                    Name = z,
                                    IsSelected = false,
                                    IsDynamic = false
                                }).ToList(),
                                selectedCostCenter: null,
                                dynamicCcAllowed: apiResponse.IsCustomCostCenterAllowed,
                                ccRequired: apiResponse.IsCostCenterRequired,
                                callback: (UICostCenter cc) =>
                                {
                                    selectedCostCenter = cc?.Name;
                                });
                            });

                        // Wait until modal closed
                        while (selectedCostCenter == "<no result>")
                        {
                            // Polls every half second until the chooser's callback replaces the
                            // sentinel; a chooser reply of null also ends the loop.
                            await Task.Delay(500);
                        }
                    }
                }
                else if (apiResponse.IsCustomCostCenterAllowed)
                {
                    MobileLogger.Instance.LogInfo($"PreorderEditorViewModel at GetCostCenterNameForB2bPaymentMode: No costcenters available for choose, but dynamic costcenter add is allowed.");
                    // No Cost Center available to choose, but Dynamic CC allowed. Display a cost center chooser
                    await base.Navigation.PushModalAsync<CostCenterChooserViewModel>(
                        activateAction: (vm, v) =>
                        {
                            // Same chooser with an empty list, so the only possible answer is a
                            // custom entry or nothing.
                            vm.Initialize(new List<UICostCenter>(), null, apiResponse.IsCustomCostCenterAllowed, apiResponse.IsCostCenterRequired, (UICostCenter cc) =>
                            {
                                selectedCostCenter = cc?.Name;
                            });
                        });

                    // Wait until modal closed
                    while (selectedCostCenter == "<no result>")
                    {
                        await Task.Delay(500);
                    }
                }
                else
                {
                    MobileLogger.Instance.LogInfo($"PreorderEditorViewModel at GetCostCenterNameForB2bPaymentMode: No CostCenters need to select.");
                    // Taking this branch with a required cost center makes the check below throw.
                    selectedCostCenter = null;
                }

                // The check catches a null from the chooser or from the "no cost centers" branch
                // when a cost center is required.
                if (selectedCostCenter == null && apiResponse.IsCostCenterRequired)
                {
                    // CostCenter not selected, but required
                    throw new CostCenterNotSelectedException();
                }

                // Returns the chooser's name, or null when no cost center was chosen and none is
                // required.
                return selectedCostCenter;
            }

            return null;
        }
        #endregion

        #region Gui bindings
        /// <summary>
        /// Preorder and the properties below go through SetProperty so the bound view follows
        /// changes.
        /// </summary>
        UIPreorder _preorder;
        public UIPreorder Preorder
        {
            get => _preorder;
            set => SetProperty(ref _preorder, value);
        }

        DateTime _minimumPreorderTime;
        /// <summary>
        /// Bounds for the date picker, set once in Initialize: the earliest is now plus the
        /// threshold minutes, the latest now plus 30 days.
        /// </summary>
        public DateTime MinimumPreorderTime
        {
            get => _minimumPreorderTime;
            set => SetProperty(ref _minimumPreorderTime, value);
        }
        DateTime _maximumPreorderTime;
        public DateTime MaximumPreorderTime
        {
            get => _maximumPreorderTime;
            set => SetProperty(ref _maximumPreorderTime, value);
        }

        ObservableCollection<PaymentModeItem> _paymentModes;
        /// <summary>
        /// Source for the payment mode popup and for the Cash fallback in Initialize; null when
        /// Initialize received no modes.
        /// </summary>
        public ObservableCollection<PaymentModeItem> PaymentModes
        {
            get => _paymentModes;
            set => SetProperty(ref _paymentModes, value);
        }

        ObservableCollection<MultiAbilityItem> _abilities;
        /// <summary>
        /// Selection state lives on each item's IsSelected, which both the Common-ability check and
        /// the id collection in SavePreorder read.
        /// </summary>
        public ObservableCollection<MultiAbilityItem> Abilities
        {
            get => _abilities;
            set => SetProperty(ref _abilities, value);
        }
        #endregion
    }
}
