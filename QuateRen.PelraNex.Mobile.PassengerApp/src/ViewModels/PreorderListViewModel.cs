/*
 * Loads, shows and deletes a passenger's preorders, and opens an editor modal for adding new ones.
 * Initialize runs a background sequence that first builds the ability list and the payment mode
 * list from the local database, then fetches preorders from the server. Each preorder's ability
 * ids and payment data are then matched against those two lists, so the three loads must stay in
 * that order. Deleting asks for confirmation, calls the server, then reloads the list. The editor
 * receives the current payment modes and abilities, plus a callback that reloads the list when it
 * exits. Loading, adding and deleting lock the user interface and unlock it in a finally block,
 * except ability loading, which does not lock.
 */
namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.Maui.Controls;

using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;

using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Entities.LocalDatabase;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;


public class PreorderListViewModel : ViewModel
{
    /// <summary>
    /// Each command is created on first access and then reused; its can-execute check returns true,
    /// so the button is never disabled by the command itself. The task returned by the method is
    /// not awaited by the command, so errors are handled inside the method.
    /// </summary>
    private Command? _addNewPreorderCommand;
    public Command AddNewPreorderCommand => _addNewPreorderCommand ?? (_addNewPreorderCommand = new Command(() => AddNewPreorder(), () => true));

    /// <summary>
    /// The bound UIPreorder is passed through as the parameter; a null item is ignored by
    /// DeletePreorder.
    /// </summary>
    private Command<UIPreorder>? _deletePreorderCommand;
    public Command<UIPreorder> DeletePreorderCommand => _deletePreorderCommand ?? (_deletePreorderCommand = new Command<UIPreorder>((preorder) => DeletePreorder(preorder), (preorder) => true));

    private Command? _onBackButtonPressedCommand;
    public Command OnBackButtonPressedCommand => _onBackButtonPressedCommand ?? (_onBackButtonPressedCommand = new Command(() => CloseModal(), () => true));

    private readonly CustomerOrderAPIService _customerOrderAPIService;
    private readonly PassengerAppPreferenceCache _passengerPreferenceCache;

    /// <summary>
    /// Set to null, not to an empty collection, when the server reports no preorders, so bindings
    /// must cope with null.
    /// </summary>
    private ObservableCollection<UIPreorder>? _preorders;
    public ObservableCollection<UIPreorder>? Preorders
    {
        get => _preorders;
        set => SetProperty(ref _preorders, value);
    }

    /// <summary>
    /// Built by GetPaymentModes and used both to resolve each preorder's payment item and as the
    /// list handed to the editor.
    /// </summary>
    private ObservableCollection<PaymentModeItem>? _paymentModes;
    public ObservableCollection<PaymentModeItem>? PaymentModes
    {
        get => _paymentModes;
        set => SetProperty(ref _paymentModes, value);
    }

    /// <summary>
    /// Null when the local database yields no abilities; ability lookups then fall back to the
    /// unknown-ability text.
    /// </summary>
    private ObservableCollection<MultiAbilityItem>? _abilities;
    public ObservableCollection<MultiAbilityItem>? Abilities
    {
        get => _abilities;
        set => SetProperty(ref _abilities, value);
    }

    public PreorderListViewModel()
    {
        _customerOrderAPIService = Resolver.Resolve<CustomerOrderAPIService>();
        _passengerPreferenceCache = Resolver.Resolve<PassengerAppPreferenceCache>();
    }

    /// <summary>
    /// Runs on the thread pool without being awaited, so callers return at once. Abilities and
    /// payment modes are loaded first because the preorder mapping looks items up in them; if
    /// preorders were loaded first, every ability would map to the unknown text and every payment
    /// item to null.
    /// </summary>
    public void Initialize()
    {
        _ = Task.Run(async () =>
        {
            await GetAbilities();
            await GetPaymentModes();
            await GetPreorders();
        });
    }

    private async Task GetPreorders()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"PreorderListViewModel at GetPreorders: Getting preorders from server started.");
            await LockUserInterfaceAsync();

            // Preorders are requested by the phone number held in the preference cache.
            ListPreordersAPIResponse apiResponse = await _customerOrderAPIService.ListPreOrders(_passengerPreferenceCache.PhoneNumber);

            // Only a response accepted by the handler is mapped; otherwise Preorders keeps its
            // previous value.
            if (await APIResponseHandler.HandleApiResponse(apiResponse))
            {
                // A null list and an empty list both end here and clear Preorders to null.
                if (apiResponse.Preorders?.Any() != true)
                {
                    MobileLogger.Instance.LogInfo($"PreorderListViewModel at GetPreorders: Server responded, there are no preorders.");
                    Preorders = null;
                }
                else
                {
                    List<UIPreorder>? previousRidesList = apiResponse.Preorders
                        .Select(preorderServer =>
                        {
                            // Server times are converted to local time, and the time-of-day span
                            // is taken from that local value, so a preorder at 22:30 UTC shown in
                            // UTC+2 gets a span of 00:30.
                            UIPreorder uIPreorder = new()
                            {
                                PreorderTime = preorderServer.PreOrderTime.ToLocalTime(),
                                PreorderTimeSpan = preorderServer.PreOrderTime.ToLocalTime().TimeOfDay,
                                FromAddress = new UIAddress(preorderServer.AddressFrom),
                                ToAddress = new UIAddress(preorderServer.AddressTo),
                                DispoId = preorderServer.DispatcherTransactionId,
                                RideId = preorderServer.RideId,
                                NoteToDriver = preorderServer.Comment,
                                AbilitiesString = MapAbilitiesFromPreorder(preorderServer.SelectedAbilityIds),
                                SelectedPaymentModeItem = MapPaymentModeItemFromPreorder(preorderServer)
                            };
                            return uIPreorder;
                        })
                        .ToList();

                    // Sorting is ascending by the PreorderTimeUtc property of UIPreorder, not by
                    // the local PreorderTime assigned above, so the earliest preorder comes first.
                    previousRidesList = previousRidesList.OrderBy(z => z.PreorderTimeUtc).ToList();

                    MobileLogger.Instance.LogInfo($"{nameof(PreviousRidesListViewModel)} at {nameof(GetPreorders)}: Previous rides got back from server: {previousRidesList?.Count}.");
                    // The whole collection is replaced rather than edited in place, so bindings
                    // see a single property change.
                    Preorders = previousRidesList != null ? new ObservableCollection<UIPreorder>(previousRidesList) : null;
                }
            }
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(PreorderListViewModel)} at {nameof(DeletePreorder)}: Could not get preorders, exception occured.", NSI18N.BirdieV2_PreorderList__ErrorGetPreorders);
        }
        finally
        {
            // Unlocking in finally keeps the screen usable after an exception or a rejected
            // response.
            await UnlockUserInterfaceAsync();
        }
    }

    /// <summary>
    /// Builds a comma-separated list of display names for the given ids, in the order of the ids.
    /// For ids [3, 7], where only 3 is found in Abilities with display name A, the result is "A, "
    /// followed by the unknown-ability translation. A null list returns null, and an empty list
    /// also returns null because the loop never runs.
    /// </summary>
    private string? MapAbilitiesFromPreorder(List<long>? selectedAbilityIds)
    {
        if (selectedAbilityIds == null)
        {
            return null;
        }

        string? abilitiesString = null;

        foreach (long abilityId in selectedAbilityIds)
        {
            // The separator goes before every name after the first. The first append works on a
            // null string because string concatenation treats null as empty.
            if (abilitiesString != null)
            {
                abilitiesString += ", ";
            }

            MultiAbilityItem? ability = Abilities?.FirstOrDefault(z => z.ServerID == abilityId);

            if (ability != null)
            {
                abilitiesString += ability.DisplayName;
            }
            else
            {
                abilitiesString += TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(NSI18N.BirdieV2_PreorderListViewModel_UnknownAbility);
            }
        }

        return abilitiesString;
    }

    /// <summary>
    /// Resolves the preorder's payment to an entry of PaymentModes. A card matches on its server id
    /// against BankCardId, a B2B option matches on its asset id, and cash takes the first cash
    /// entry. When nothing matches, or PaymentModes is null, the result is null.
    /// </summary>
    private PaymentModeItem? MapPaymentModeItemFromPreorder(ServiceData.DTOs.CustomerRide.PreOrderRide? preorderServer)
    {
        if (preorderServer == null)
        {
            return null;
        }

        switch (preorderServer.PaymentType)
        {
            case ServiceData.DTOs.Common.PaymentType.BankCard:
                return PaymentModes?.FirstOrDefault(z => z.PaymentMode == CommonMobileEnumValues.PaymentModeType.Card && z.ServerID == preorderServer.BankCardId);
            case ServiceData.DTOs.Common.PaymentType.B2BPayment:
                return PaymentModes?.FirstOrDefault(z => z.PaymentMode == CommonMobileEnumValues.PaymentModeType.B2B && z.B2BPaymentData?.AssetId == preorderServer.AssetId);
            case ServiceData.DTOs.Common.PaymentType.Cash:
                // GetPaymentModes always puts a cash entry first, so cash resolves whenever
                // payment modes have loaded.
                return PaymentModes?.FirstOrDefault(z => z.PaymentMode == CommonMobileEnumValues.PaymentModeType.Cash);
            default:
                // Unrecognised payment types only log a warning and leave the preorder without a
                // selected payment item.
                MobileLogger.Instance.LogWarning("Unknown payment mode: " + preorderServer.PaymentType.ToString());
                return null;
        }
    }

    /// <summary>
    /// Opens the editor modal and passes it the reload callback together with the current payment
    /// modes and abilities, so the editor does not load them itself. The UI is unlocked in finally
    /// once the push has finished or failed.
    /// </summary>
    private async Task AddNewPreorder()
    {
        try
        {
            await LockUserInterfaceAsync();

            await Navigation.PushModalAsync<PreorderEditorViewModel>((vm, v) =>
            {
                vm.Initialize(OnPreOrderEditorExited, PaymentModes, Abilities);
            });
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(PreorderListViewModel)} at {nameof(AddNewPreorder)}: Could not add new preorder, exception occured.", NSI18N.BirdieV2_PreorderList__ErrorAddNewPreorder);
        }
        finally
        {
            await UnlockUserInterfaceAsync();
        }
    }
    /// <summary>
    /// Reloads the list when the editor closes; the task is not awaited, and GetPreorders reports
    /// its own errors.
    /// </summary>
    private void OnPreOrderEditorExited()
    {
        _ = GetPreorders();
    }

    /// <summary>
    /// Asks for confirmation before locking the UI, so the dialog is not shown over a locked
    /// screen. The preorder is identified to the server by both DispoId and RideId. The list is
    /// reloaded only after the handler accepts the response, so a failed delete leaves the shown
    /// list unchanged.
    /// </summary>
    private async Task DeletePreorder(UIPreorder? preorderToDelete)
    {
        try
        {
            if (preorderToDelete == null)
            {
                return;
            }

            if (!await DialogHelper.DisplayYesNoDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(NSI18N.BirdieV2_PreorderList__DeleteConfirm_Title), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(NSI18N.BirdieV2_PreorderList__DeleteConfirm_Description), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(NSI18N.BirdieV2_PreorderList__DeleteConfirm_Yes), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(NSI18N.BirdieV2_PreorderList__DeleteConfirm_No)))
            {
                MobileLogger.Instance.LogInfo($"{nameof(FinancesViewModel)} at {nameof(DeletePreorder)}: User cancelled preorder delete..");
                return;
            }

            await LockUserInterfaceAsync();

            Common.Entities.ApiResponses.ApiResponseBase apiResponse = await _customerOrderAPIService.DeletePreorder(preorderToDelete.DispoId, preorderToDelete.RideId);

            if (await APIResponseHandler.HandleApiResponse(apiResponse))
            {
                await GetPreorders();
            }
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(PreorderListViewModel)} at {nameof(DeletePreorder)}: Could not delete preorder, exception occured.", NSI18N.BirdieV2_PreorderList__ErrorDeletePreorder);
        }
        finally
        {
            await UnlockUserInterfaceAsync();
        }
    }

    /// <summary>
    /// Pops the modal on the UI thread through the dispatcher. This matters because the Initialize
    /// work runs on the thread pool, and a failure in GetPaymentModes calls this method from there.
    /// </summary>
    private async Task CloseModal()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(PreorderListViewModel)} at {nameof(CloseModal)}: Closing modal");
            await Application.Current?.Dispatcher?.DispatchAsync(async () =>
            {
                await (Navigation?.PopModalAsync(true));
            });
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(PreorderListViewModel)} at {nameof(CloseModal)}: Exception occured at closing {nameof(PreorderListViewModel)} modal.", NSI18N.ErrorClose);
        }
    }

    /// <summary>
    /// Builds the payment list from three sources in a fixed order: a cash entry first, then each
    /// bank card from the local database, then each B2B option from the local database. Any
    /// exception is reported and closes the whole screen.
    /// </summary>
    internal async Task GetPaymentModes()
    {
        try
        {
            await LockUserInterfaceAsync();

            MobileLogger.Instance.LogInfo($"{nameof(PreorderEditorViewModel)} at {nameof(GetPaymentModes)}: Getting available payment modes from LocalDB");

            List<PaymentModeItem>? newPaymentModes = new List<PaymentModeItem>();

            // The cash entry is added unconditionally, so the list always has at least one item
            // when loading succeeds.
            PaymentModeItem cashPaymentMode = new() { PaymentMode = CommonMobileEnumValues.PaymentModeType.Cash };

            newPaymentModes.Add(cashPaymentMode);

            MobileLogger.Instance.LogInfo($"{nameof(PreorderEditorViewModel)} at {nameof(GetPaymentModes)}: Getting bank card payment modes");
            BankCardLite[]? bankCards = await PassengerLocalDatabaseManager.PassengerLocalDatabase.GetBankCardsAsync();

            // A null card array is skipped, and loading continues with the B2B options.
            if (bankCards != null)
            {
                foreach (BankCardLite bankCard in bankCards)
                {
                    PaymentModeItem bankCardPaymentMode = new()
                    {
                        PaymentMode = CommonMobileEnumValues.PaymentModeType.Card,
                        CardNumber = bankCard.MaskedCardNumber,
                        Name = bankCard.CardName,
                        LocalID = bankCard.LocalID,
                        ServerID = bankCard.ServerID
                    };

                    newPaymentModes.Add(bankCardPaymentMode);
                }
            }

            MobileLogger.Instance.LogInfo($"{nameof(PreorderEditorViewModel)} at {nameof(GetPaymentModes)}: Getting bank card payment modes sucessed. Getting B2B payment modes from server");
            B2BPaymentOptionLite[]? b2BPaymentOptions = await PassengerLocalDatabaseManager.PassengerLocalDatabase.GetB2BPaymentOptionsAsync();

            if (b2BPaymentOptions != null)
            {
                foreach (B2BPaymentOptionLite b2BPaymentOption in b2BPaymentOptions)
                {
                    // B2B entries carry no server id and are matched by the asset id in
                    // B2BPaymentData instead. The option type is converted to the mobile enum by a
                    // numeric cast.
                    PaymentModeItem bankCardPaymentMode = new()
                    {
                        PaymentMode = CommonMobileEnumValues.PaymentModeType.B2B,
                        LocalID = b2BPaymentOption.LocalID,
                        Name = b2BPaymentOption.CustomName,
                        B2BPaymentData = new UIB2BPaymentData
                        {
                            AssetId = b2BPaymentOption.AssetId,
                            Type = (CommonMobileEnumValues.B2BPaymentOptionType)b2BPaymentOption.Type,
                            LastUsed = b2BPaymentOption.LastUsed,
                            PartnerName = b2BPaymentOption.PartnerName
                        },
                        BillingAddressCity = null,
                        BillingAddressCountry = null,
                        BillingAddressStreet = null,
                        BillingAddressZipCode = null,
                        BillingName = null,
                        CardNumber = null,
                        Disabled = false,
                        IsSelected = false,
                        ServerID = null,
                        TaxNumber = null
                    };

                    newPaymentModes.Add(bankCardPaymentMode);
                }
            }

            // Assigned only after all sources are read, so a failure partway leaves the previous
            // list in place.
            PaymentModes = new(newPaymentModes);
            MobileLogger.Instance.LogInfo($"{nameof(PreorderEditorViewModel)} at {nameof(GetPaymentModes)}: Sucessed.");
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(PreorderEditorViewModel)} at {nameof(GetPaymentModes)}: Could not payment modes, exception occured", NSI18N.PaymentSelectorViewModelCouldNotGetBankCards);
            // Unlike the other loaders, a payment mode failure closes the screen, since preorders
            // cannot be shown or edited without payment data.
            await CloseModal();
        }
        finally
        {
            await UnlockUserInterfaceAsync();
        }
    }

    /// <summary>
    /// Merges extra abilities and car abilities into one list with no duplicate server ids. Extra
    /// abilities are read first, so they win over a car ability with the same server id: extra ids
    /// {1, 2} and car ids {2, 5} give 1, 2 (the extra one), 5. The UI is not locked here. On
    /// failure the error is only reported and Abilities keeps its previous value.
    /// </summary>
    private async Task GetAbilities()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(PreorderEditorViewModel)} at {nameof(GetAbilities)}: Getting available Abilites from local database");

            AbilityLite[]? carAbilitesInLocalDB = await PassengerLocalDatabaseManager.PassengerLocalDatabase.GetAbilitiesAsync(PassengerAppEnumValues.AbilityType.CarAbility);

            AbilityLite[]? extraAbilitiesInLocalDB = await PassengerLocalDatabaseManager.PassengerLocalDatabase.GetAbilitiesAsync(PassengerAppEnumValues.AbilityType.ExtraAbility);

            List<MultiAbilityItem> abilities = new();

            if (extraAbilitiesInLocalDB != null && extraAbilitiesInLocalDB.Any())
            {
                foreach (AbilityLite ability in extraAbilitiesInLocalDB)
                {
                    // The duplicate check also drops repeated ids within the same array, keeping
                    // the first one.
                    if (!abilities.Any(a => a.ServerID == ability.ServerID))
                    {
                        abilities.Add(new MultiAbilityItem()
                        {
                            AbilityType = ability.AbilityType,
                            CommonName = ability.CommonName,
                            DisplayName = ability.DisplayName,
                            LocalID = ability.LocalID,
                            ServerID = ability.ServerID,
                            IsSelected = false,
                            IsToggleable = true
                        });
                    }
                }
            }

            if (carAbilitesInLocalDB != null && carAbilitesInLocalDB.Any())
            {
                foreach (AbilityLite carAbility in carAbilitesInLocalDB)
                {
                    if (!abilities.Any(a => a.ServerID == carAbility.ServerID))
                    {
                        abilities.Add(new MultiAbilityItem()
                        {
                            AbilityType = carAbility.AbilityType,
                            CommonName = carAbility.CommonName,
                            DisplayName = carAbility.DisplayName,
                            LocalID = carAbility.LocalID,
                            ServerID = carAbility.ServerID,
                            IsSelected = false,
                            IsToggleable = true
                        });
                    }
                }
            }

            // An empty result is stored as null, which the ability mapping treats the same as no
            // match.
            Abilities = abilities == null || !abilities.Any() ? null : new ObservableCollection<MultiAbilityItem>(abilities);
            MobileLogger.Instance.LogInfo($"{nameof(PreorderEditorViewModel)} at {nameof(GetAbilities)}: Sucessed.");
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(PreorderEditorViewModel)} at {nameof(GetAbilities)}: Exception occured at getting and setting available bankcards from localdatabase", NSI18N.MainScreenViewModelCouldNotSetBankCards);
        }
    }
}
