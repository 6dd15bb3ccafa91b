/*
 * Backs a modal screen that lists the passenger's payment modes (cash, stored bank cards and B2B
 * options) and lets the user delete, edit, add and pick a default one. Initalize stores an
 * optional close callback and starts a background refresh that pulls B2B options and bank cards
 * from the server into the local database, then rebuilds PaymentModes from that database. Card
 * deletion and primary-card selection call the payment API first and change local state only after
 * HandleApiResponse accepts the response. The chosen default is mirrored into FinancialLogic so
 * other screens see it. Most operations wrap their work in
 * LockUserInterfaceAsync/UnlockUserInterfaceAsync and route exceptions to HandleRuntimeException
 * or the logger.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiRequests;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase;
using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;
using QuateRen.PelraNex.Mobile.PassengerApp.Models;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using static QuateRen.PelraNex.Mobile.Common.Managers.TranslationManager;
using static QuateRen.PelraNex.Mobile.Common.UIHelpers.APIResponseHandler;
using static QuateRen.PelraNex.Mobile.Common.UIHelpers.CommonRuntimeErrorHandler;
using static QuateRen.PelraNex.Mobile.Common.UIHelpers.DialogHelper;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;

/// <summary>
/// PaymentModes is rebuilt from the local database after every add or save, while deletions edit
/// the current collection in place; DefaultPaymentMode is kept consistent with whatever
/// FinancialLogic stores.
/// </summary>
public class FinancesViewModel : ViewModel
{
    #region Commands

    /// <summary>
    /// Each command is created on first access via ??= and the same instance is returned
    /// afterwards.
    /// </summary>
    private Command _onBackButtonPressedCommand;
    public Command OnBackButtonPressedCommand => _onBackButtonPressedCommand ??= new(() => CloseModal());

    private Command _deletePaymentModeCommand;
    /// <summary>
    /// The command parameter is cast to PaymentModeItem, so a null parameter reaches
    /// DeletePaymentModeAsync as null and is rejected there.
    /// </summary>
    public Command DeletePaymentModeCommand => _deletePaymentModeCommand ??= new((paymentMode) => DeletePaymentModeAsync((PaymentModeItem)paymentMode));

    private Command _editPaymentModeCommand;
    public Command EditPaymentModeCommand => _editPaymentModeCommand ??= new((paymentMode) => EditPaymentMode((PaymentModeItem)paymentMode));

    private Command _selectDefaultPaymentModeCommand;
    public Command SelectDefaultPaymentModeCommand => _selectDefaultPaymentModeCommand ??= new(() => OpenDefaultPaymentModeSelector());

    private Command _addNewCardCommand;
    public Command AddNewCardCommand => _addNewCardCommand ??= new(() => RegisterBankCard());

    private Command _addNewB2BOptionCommand;
    /// <summary>
    /// The second delegate is the can-execute check, which here always allows execution.
    /// </summary>
    public Command AddNewB2BPaymentOptionCommand => _addNewB2BOptionCommand ??= new(() => AddNewB2BPaymentOption(), () => true);

    #endregion

    #region Fields

    /// <summary>
    /// Both services are resolved once in the constructor and reused by every call.
    /// </summary>
    private CustomerAPIService _customerAPIService;
    private PaymentAPIService _paymentAPIService;

    /// <summary>
    /// Invoked by CloseModal just before the modal is popped; may be null.
    /// </summary>
    private Action _callbackAction;

    /// <summary>
    /// May hold a freshly created Cash item that is not an element of PaymentModes, so code
    /// comparing defaults uses IDs or AssetId rather than references.
    /// </summary>
    private PaymentModeItem _defaultPaymentMode;

    /// <summary>
    /// Replaced wholesale on reload; only DeletePaymentModeAsync removes items from the existing
    /// instance.
    /// </summary>
    private ObservableCollection<PaymentModeItem> _paymentModes;

    #endregion

    public FinancesViewModel()
    {
        _customerAPIService = Resolver.Resolve<CustomerAPIService>();
        _paymentAPIService = Resolver.Resolve<PaymentAPIService>();
    }

    /// <summary>
    /// Returns immediately; the refresh runs on a thread-pool task whose result is discarded, so
    /// callers cannot wait for the list to be populated.
    /// </summary>
    public void Initalize(Action callBackAction = null)
    {
        _callbackAction = callBackAction;

        // update data in the background, do not wait
        _ = Task.Run(async () =>
        {            
            // B2B options and bank cards are refreshed from the server first, so the local read
            // that follows sees the updated rows.
            await PaymentLogic.GetB2BPaymentModesFromServerAsync();
            await FinancialLogic.RefreshBankCardsAndVouchersAsync();
            // Rebuilds the list only after both server refreshes have finished.
            GetAvailablePaymentModesFromLocalDatabaseAsync();
        }
        );
    }

    /// <summary>
    /// Builds the list in a fixed order: one Cash entry, then every stored bank card, then every
    /// stored B2B option. For example, two cards and one B2B option give four items: Cash, card,
    /// card, B2B. PaymentModes is assigned only after all reads succeed, so an exception leaves the
    /// previous collection in place and is reported through HandleRuntimeException.
    /// </summary>
    internal async Task GetAvailablePaymentModesFromLocalDatabaseAsync()
    {
        try
        {
            await LockUserInterfaceAsync();
            MobileLogger.Instance.LogInfo($"FinancesViewModel at {nameof(GetAvailablePaymentModesFromLocalDatabaseAsync)}: Getting available payment modes from LocalDB");

            var newPaymentModes = new List<PaymentModeItem>();

            // The Cash entry has no IDs and is kept as a local so it can also serve as the
            // fallback default below.
            PaymentModeItem cashPaymentMode = new() { PaymentMode = CommonMobileEnumValues.PaymentModeType.Cash };
            newPaymentModes.Add(cashPaymentMode);

            MobileLogger.Instance.LogInfo($"FinancesViewModel at {nameof(GetAvailablePaymentModesFromLocalDatabaseAsync)}: Getting bank card payment modes");
            BankCardLite[] bankCards = await PassengerLocalDatabaseManager.PassengerLocalDatabase.GetBankCardsAsync();

            // A null result is treated the same as having no cards.
            if (bankCards != null)
            {
                foreach (var item in bankCards)
                {
                    var paymentModeItem = new PaymentModeItem()
                    {
                        PaymentMode = CommonMobileEnumValues.PaymentModeType.Card,
                        CardNumber = item.MaskedCardNumber,
                        Name = item.CardName,
                        LocalID = item.LocalID,
                        ServerID = item.ServerID
                    };

                    newPaymentModes.Add(paymentModeItem);
                }
            }

            MobileLogger.Instance.LogInfo($"FinancesViewModel at {nameof(GetAvailablePaymentModesFromLocalDatabaseAsync)}: Getting bank card payment modes sucessed. Getting B2B payment modes from server");

            B2BPaymentOptionLite[] paymentOptions = await PassengerLocalDatabaseManager.PassengerLocalDatabase.GetB2BPaymentOptionsAsync();
            // As with cards, a null array simply adds no B2B entries.
            if(paymentOptions != null)
            {
                foreach (var paymentOption in paymentOptions)
                {
                    // B2B entries carry only a LocalID and B2B data; card, billing and server
                    // fields are explicitly left empty. The stored Type value is cast directly to
                    // the enum.
                    PaymentModeItem paymentModeItem = new()
                    {
                        PaymentMode = CommonMobileEnumValues.PaymentModeType.B2B,
                        LocalID = paymentOption.LocalID,
                        Name = paymentOption.CustomName,
                        B2BPaymentData = new UIB2BPaymentData()
                        {
                            AssetId = paymentOption.AssetId,
                            Type = (CommonMobileEnumValues.B2BPaymentOptionType)paymentOption.Type,
                            LastUsed = paymentOption.LastUsed,
                            PartnerName = paymentOption.PartnerName,
                            IsCustom = paymentOption.IsCustom,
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

                    newPaymentModes.Add(paymentModeItem);
                }
            }

            // A new collection is assigned instead of mutating the old one, so the property setter
            // raises a single change for bindings.
            PaymentModes = new(newPaymentModes);
            // When FinancialLogic has no stored default, the Cash item added above becomes the
            // default, and it is the same instance that sits in the list.
            DefaultPaymentMode = FinancialLogic.GetDefaultPaymentMode() ?? cashPaymentMode;

            MobileLogger.Instance.LogInfo($"{nameof(FinancesViewModel)} at {nameof(GetAvailablePaymentModesFromLocalDatabaseAsync)}: Sucessed. {nameof(PaymentModes)}: {PaymentModes?.ToDebugString()}");

        }
        catch (Exception ex)
        {
            HandleRuntimeException(ex, $"FinancesViewModel at {nameof(GetAvailablePaymentModesFromLocalDatabaseAsync)}: Could not get bankcards from local db, exception occured", "PaymentSelectorViewModelCouldNotGetBankCards");
        }
        finally
        {
            // Runs in finally so the interface is unlocked after both success and failure.
            UnlockUserInterfaceAsync();
        }
    }

    #region Payment mode managment

    /// <summary>
    /// Rejects a null item, a non-deletable item or a declined confirmation without changing
    /// anything. Cards are cancelled on the server first; only if HandleApiResponse accepts is the
    /// local row deleted and the item removed. Customer-code B2B options are removed locally only,
    /// with no server call. Cash and every other type throw and end up in HandleRuntimeException.
    /// </summary>
    private async Task DeletePaymentModeAsync(PaymentModeItem paymentMode)
    {
        try
        {
            await LockUserInterfaceAsync();
            MobileLogger.Instance.LogInfo($"{nameof(FinancesViewModel)} at {nameof(DeletePaymentModeAsync)}: Trying to delete payment mode: {paymentMode?.ToDebugString()}.");

            if (paymentMode == null)
            {
                MobileLogger.Instance.LogError($"FinancesViewModel at {nameof(DeletePaymentModeAsync)}: Could not delete payment mode, it's null! Possible bad parameter passing on command.");
                return;
            }

            if (!paymentMode.IsDeleteable)
            {
                MobileLogger.Instance.LogError($"{nameof(FinancesViewModel)} at {nameof(DeletePaymentModeAsync)}: Could not delete payment mode, it is not deletable. Possible UI missfunction. PaymentMode: {paymentMode?.ToDebugString()}.");
                return;
            }

            // The confirmation dialog is shown while the interface is locked; returning false
            // leaves the list and the default untouched.
            if (!await DisplayYesNoDialog(InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_Finances_DeletePaymentMode_Title"), InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_Finances_DeletePaymentMode_Description"), InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_Finances_DeletePaymentMode_Yes"), InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_Finances_DeletePaymentMode_No")))
            {
                MobileLogger.Instance.LogInfo($"{nameof(FinancesViewModel)} at {nameof(DeletePaymentModeAsync)}: User cancelled payment mode delete..");
                return;
            }

            switch (paymentMode.PaymentMode)
            {
                case CommonMobileEnumValues.PaymentModeType.Card:
                    {
                        MobileLogger.Instance.LogInfo($"{nameof(FinancesViewModel)} at {nameof(DeletePaymentModeAsync)}: Deleting bank card payment mode on server: {paymentMode.ServerID}.");
                        // Local deletion depends on the server result; a rejected response leaves
                        // the card both in the database and in the list.
                        if (await HandleApiResponse(await _paymentAPIService.CancelSimplePayRegistration(paymentMode.ServerID.Value)))
                        {
                            MobileLogger.Instance.LogInfo($"{nameof(FinancesViewModel)} at {nameof(DeletePaymentModeAsync)}: Payment mode deleted successfully on server. Removing from local database started.");
                            await PassengerLocalDatabaseManager.PassengerLocalDatabase.DeleteBankCardAsync((int)paymentMode.LocalID.Value);

                            // The item is removed before a replacement default is chosen, so
                            // GetDefaultPaymentModeWhenDeleted cannot return the deleted card.
                            PaymentModes.Remove(paymentMode);
                            if(DefaultPaymentMode !=null && DefaultPaymentMode.PaymentMode == CommonMobileEnumValues.PaymentModeType.Card)
                            {
                                // Card defaults are matched by ServerID rather than by reference,
                                // because the default may be a different instance from the list
                                // item.
                                if(DefaultPaymentMode.ServerID == paymentMode.ServerID)
                                {
                                    DefaultPaymentMode = GetDefaultPaymentModeWhenDeleted();
                                    FinancialLogic.SetDefaultPaymentMode(DefaultPaymentMode);
                                }
                            }

                            MobileLogger.Instance.LogInfo($"{nameof(FinancesViewModel)} at {nameof(DeletePaymentModeAsync)}: Removing bank card from local database sucessed.");
                        }
                        break;
                    }
                case CommonMobileEnumValues.PaymentModeType.B2B:
                    {
                        // Only customer-code options can be deleted here; other B2B types fall to
                        // the exception below.
                        if(paymentMode.B2BPaymentData.Type == CommonMobileEnumValues.B2BPaymentOptionType.CustomerCode)
                        {
                            MobileLogger.Instance.LogInfo($"{nameof(FinancesViewModel)} at {nameof(DeletePaymentModeAsync)}: Deleting customer code B2B payment option from local database.");
                            await PassengerLocalDatabaseManager.PassengerLocalDatabase.RemoveCustomerCodeB2BPaymentOption((int)paymentMode.LocalID.Value);

                            PaymentModes.Remove(paymentMode);
                            // AssetId is trimmed on both sides before comparing, so for example "
                            // A1" and "A1 " count as the same option.
                            if (DefaultPaymentMode != null 
                                && DefaultPaymentMode.PaymentMode == CommonMobileEnumValues.PaymentModeType.B2B 
                                && DefaultPaymentMode.B2BPaymentData.AssetId.Trim() == paymentMode.B2BPaymentData.AssetId.Trim())
                            {
                                DefaultPaymentMode = GetDefaultPaymentModeWhenDeleted();
                                FinancialLogic.SetDefaultPaymentMode(DefaultPaymentMode);
                            }

                            MobileLogger.Instance.LogInfo($"{nameof(FinancesViewModel)} at {nameof(DeletePaymentModeAsync)}: Deleting customer code B2B payment option from local database sucessed.");
                        }
                        else
                        {
                            throw new Exception($"{nameof(FinancesViewModel)} at {nameof(DeletePaymentModeAsync)}: Could not delete B2B payment option, it is not {CommonMobileEnumValues.B2BPaymentOptionType.CustomerCode}.");
                        }
                        break;
                    }
                // Cash is listed explicitly but shares the default branch, so deleting it is
                // reported as an error.
                case CommonMobileEnumValues.PaymentModeType.Cash:
                default:
                    throw new Exception($"{nameof(FinancesViewModel)} at {nameof(DeletePaymentModeAsync)}: Could not delete payment option, it's cash, or unknown type: {paymentMode.PaymentMode}.");
            }
        }
        catch(Exception ex)
        {
            HandleRuntimeException(ex, $"FinancesViewModel at {nameof(DeletePaymentModeAsync)}: Error on payment mode deletion, exception occured.", "FinancesViewModelErrorOnDeletePaymentMode");
        }
        finally
        {
            UnlockUserInterfaceAsync();
        }
    }

    /// <summary>
    /// Chooses a replacement default in this order. An empty or null list gives a new Cash item. A
    /// list without cards gives its single Cash entry; Single throws unless exactly one exists,
    /// which the reload guarantees. Otherwise it takes the IsSelected card with the lowest LocalID,
    /// or failing that the card with the lowest LocalID. Example: cards with LocalID 3 and 5,
    /// neither selected, gives card 3. B2B options are never chosen.
    /// </summary>
    private PaymentModeItem GetDefaultPaymentModeWhenDeleted()
    {
        if (PaymentModes == null || PaymentModes.Any() == false)
        {
            return new() { PaymentMode = CommonMobileEnumValues.PaymentModeType.Cash };
        }

        if (PaymentModes.Any(x => x.PaymentMode == CommonMobileEnumValues.PaymentModeType.Card) == false)
        {
            return PaymentModes.Single(x => x.PaymentMode == CommonMobileEnumValues.PaymentModeType.Cash);
        }

        var selectedBankCard = PaymentModes.Where(x => x.PaymentMode == CommonMobileEnumValues.PaymentModeType.Card && x.IsSelected).OrderBy(x => x.LocalID).FirstOrDefault();
        if (selectedBankCard != null)
        {
            return selectedBankCard;
        }

        return PaymentModes.Where(x => x.PaymentMode == CommonMobileEnumValues.PaymentModeType.Card).OrderBy(x => x.LocalID).First();
    }

    /// <summary>
    /// Cash and Card share one edit screen. B2B items open their own screen, which receives
    /// OnB2BPaymentOptionSaved so the list reloads after a save. Failures here are only logged; no
    /// error dialog is shown.
    /// </summary>
    private async void EditPaymentMode(PaymentModeItem paymentMode)
    {
        try
        {
            await LockUserInterfaceAsync();
            MobileLogger.Instance.LogInfo($"{nameof(FinancesViewModel)} at {nameof(EditPaymentMode)}: Editing payment mode: {paymentMode.ToDebugString()}");
            switch(paymentMode.PaymentMode)
            {
                case CommonMobileEnumValues.PaymentModeType.Card:
                case CommonMobileEnumValues.PaymentModeType.Cash:
                    {
                        // The interface stays locked until the push completes; the finally block
                        // releases it.
                        await Navigation.PushModalAsync<EditPaymentModeViewModel>((vm, v) => vm.Initalize(paymentMode));
                        break;
                    }
                case CommonMobileEnumValues.PaymentModeType.B2B:
                    {
                        await Navigation.PushModalAsync<EditB2BPaymentModeViewModel>((vm, v) => vm.Initialize(paymentMode, OnB2BPaymentOptionSaved));
                        break;
                    }
                default:
                    throw new Exception($"{nameof(FinancesViewModel)} at {nameof(DeletePaymentModeAsync)}: Could not edit payment option, unknown type: {paymentMode.PaymentMode}.");
            }
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"FinancesViewModel at {nameof(EditPaymentMode)}: Editing payment mode failed.");
        }
        finally
        {
            UnlockUserInterfaceAsync();
        }
    }

    /// <summary>
    /// Passing null as the item opens the B2B editor in create mode, with the same save callback
    /// that reloads the list. This method does not lock the interface.
    /// </summary>
    private async void AddNewB2BPaymentOption()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"FinancesViewModel at {nameof(AddNewB2BPaymentOption)}: Adding new B2B payment option, opening: {nameof(EditB2BPaymentModeViewModel)}");
            await Navigation.PushModalAsync<EditB2BPaymentModeViewModel>((vm, v) => vm.Initialize(null, OnB2BPaymentOptionSaved));
        }
        catch (Exception ex)
        {
            HandleRuntimeException(ex, $"FinancesViewModel at {nameof(DeletePaymentModeAsync)}: Could not add new b2b payment option, exception occured.", "FinancesViewModelErrorOnAddNewPaymentMode");
        }
    }

    #endregion

    #region Default payment mode selection

    /// <summary>
    /// Popup labels line up with PaymentModes by index. Cards are shown as "Name (CardNumber)", for
    /// example "Work (**** 1234)", and every other item uses its HeaderString. The chosen item is
    /// passed on unchanged, and the callee handles null.
    /// </summary>
    private async Task OpenDefaultPaymentModeSelector()
    {
        var selectedPaymentMode = await DisplayDynamicPopup<PaymentModeItem>(InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_FinancesViewModel_DefaultPaymentMode_Title"), InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_FinancesViewModel_DefaultPaymentMode_Description"), PaymentModes, PaymentModes.Select(z => (z.PaymentMode == CommonMobileEnumValues.PaymentModeType.Card ? z.Name + " (" + z.CardNumber + ")" : z.HeaderString)).ToArray());
        OnDefaultPaymentModeSelected(selectedPaymentMode);
    }

    /// <summary>
    /// Cash is stored as a new Cash item with no server call. A card needs a ServerID and a
    /// successful primary-card update on the server before it is stored. A B2B option needs B2B
    /// data with a non-blank AssetId and is stored locally only. Each accepted choice is written to
    /// both DefaultPaymentMode and FinancialLogic.
    /// </summary>
    private async void OnDefaultPaymentModeSelected(PaymentModeItem selectedPaymentMode)
    {
        try
        {
            await LockUserInterfaceAsync();

            MobileLogger.Instance.LogInfo($"FinancesViewModel at {nameof(OnDefaultPaymentModeSelected)}: Default bankcard selected.");
            if (selectedPaymentMode == null)
            {
                MobileLogger.Instance.LogInfo($"FinancesViewModel at {nameof(OnDefaultPaymentModeSelected)}: Selected payment mode was null.");
                return;
            }

            if (selectedPaymentMode.PaymentMode == CommonMobileEnumValues.PaymentModeType.Cash)
            {
                DefaultPaymentMode = new() { PaymentMode = CommonMobileEnumValues.PaymentModeType.Cash };
                FinancialLogic.SetDefaultPaymentMode(DefaultPaymentMode);
                MobileLogger.Instance.LogInfo($"FinancesViewModel at {nameof(OnDefaultPaymentModeSelected)}: Default PaymentMode set to: Cash.");
            }
            else if (selectedPaymentMode.PaymentMode == CommonMobileEnumValues.PaymentModeType.Card)
            {
                // A card without a server ID cannot be made primary on the server, so the
                // selection is silently ignored.
                if (!selectedPaymentMode.ServerID.HasValue)
                {
                    return;
                }

                if (await HandleApiResponse(await _paymentAPIService.UpdatePrimaryBankCard(selectedPaymentMode.ServerID.Value)))
                {
                    DefaultPaymentMode = selectedPaymentMode;
                    FinancialLogic.SetDefaultPaymentMode(DefaultPaymentMode);
                    MobileLogger.Instance.LogInfo($"FinancesViewModel at {nameof(OnDefaultPaymentModeSelected)}: Default PaymentMode set to: Card.");
                    // Re-fetches the after-login start data only once the server has accepted the
                    // new primary card.
                    await LoginManager.InstanceInIOCContainer.GetAfterLoginStartData();
                }
            }
            else if (selectedPaymentMode.PaymentMode == CommonMobileEnumValues.PaymentModeType.B2B)
            {
                if (selectedPaymentMode.B2BPaymentData == null)
                {
                    MobileLogger.Instance.LogInfo($"FinancesViewModel at {nameof(OnDefaultPaymentModeSelected)}: Selected B2B payment data was null.");
                    return;
                }

                // An empty or whitespace AssetId is rejected because B2B defaults are later
                // matched by AssetId.
                if (string.IsNullOrWhiteSpace(selectedPaymentMode.B2BPaymentData.AssetId))
                {
                    MobileLogger.Instance.LogInfo($"FinancesViewModel at {nameof(OnDefaultPaymentModeSelected)}: Selected B2B payment mode AssetId was null.");
                    return;
                }

                DefaultPaymentMode = selectedPaymentMode;
                FinancialLogic.SetDefaultPaymentMode(DefaultPaymentMode);
                MobileLogger.Instance.LogInfo("FinancesViewModel at OnDefaultPaymentModeSelected: Default PaymentMode set to: B2B.");
            }
        }
        catch (Exception ex)
        {
            HandleRuntimeException(ex, $"FinancesViewModel at {nameof(OnDefaultPaymentModeSelected)}: Error on default bankcard selection.", "ErrorMessageOnUpdatePrimaryBankCard");
        }
        finally
        {
            UnlockUserInterfaceAsync();
        }
    }

    #endregion

    /// <summary>
    /// Fetches a card-registration HTML form from the customer API and, only if the response is
    /// accepted, opens the card-add modal with that HTML and OnBankCardAddFinished as its
    /// completion callback.
    /// </summary>
    private async void RegisterBankCard()
    {
        try
        {
            await LockUserInterfaceAsync();
            MobileLogger.Instance.LogInfo($"FinancesViewModel at {nameof(RegisterBankCard)}: Getting SimplePay Card Registration HTML form from server.");
            RegisterBankCardAPIResponse apiResponse = await _customerAPIService.RegisterBankCard();
            if (await HandleApiResponse(apiResponse))
            {
                // This log entry includes the full HTML form content returned by the server.
                MobileLogger.Instance.LogInfo($"{nameof(FinancesViewModel)} at {nameof(RegisterBankCard)}: Getting SimplePay Card registration HTML form from server finished successfully. Result: {apiResponse.SimplePayRegistrationFormHTMLContent}");
                await Navigation.PushModalAsync<SimplePayCardAddViewModel>((viewModel, view) => viewModel.Initalize(apiResponse.SimplePayRegistrationFormHTMLContent, OnBankCardAddFinished));
            }
        }
        catch (Exception ex)
        {
            HandleRuntimeException(ex, $"FinancesViewModel at {nameof(RegisterBankCard)}: Could not get bank card registration HTML form, exception occured", "ErrorMessageOnRegisterBankCard");
        }
        finally
        {
            UnlockUserInterfaceAsync();
        }
    }

    /// <summary>
    /// On success the list is reloaded, a default is stored if none exists yet, and this modal is
    /// closed, which also runs the Initalize callback. A false result does nothing and leaves the
    /// screen open.
    /// </summary>
    private void OnBankCardAddFinished(bool result)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(FinancesViewModel)} at {nameof(OnBankCardAddFinished)}: Card registration finished with result: {result}.");
            if (result)
            {
                MobileLogger.Instance.LogInfo("FinancesViewModel at OnBankCardAddFinished: Card registration was success!");
                // Blocks until the reload finishes, so the default check below sees the newly
                // added card in PaymentModes.
                GetAvailablePaymentModesFromLocalDatabaseAsync().Wait();
                if(FinancialLogic.GetDefaultPaymentMode() == null)
                {
                    // GetDefaultPaymentModeWhenDeleted is reused to pick the initial default; once
                    // any card is present, it returns a card.
                    FinancialLogic.SetDefaultPaymentMode( GetDefaultPaymentModeWhenDeleted());
                }
                CloseModal();
            }
        }
        catch (Exception ex)
        {
            HandleRuntimeException(ex, $"FinancesViewModel at {nameof(OnBankCardAddFinished)}: Could not handle bankcard registration finish.", "ErrorMessageOnBankCardRegistrationFinish");
        }
    }

    private void OnB2BPaymentOptionSaved()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"FinancesViewModel at {nameof(OnB2BPaymentOptionSaved)}: B2B Payment option saved.");
            // The reload is started without being awaited; errors inside it are handled by that
            // method's own catch, so this catch covers only the synchronous part.
            GetAvailablePaymentModesFromLocalDatabaseAsync();
        }
        catch(Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"FinancesViewModel at {nameof(OnB2BPaymentOptionSaved)}: Could not handle B2B payment save, exception occured");
        }
    }

    /// <summary>
    /// Runs the caller's callback first and then pops the modal through the application dispatcher,
    /// so the pop happens on the UI thread even when this is called from a background continuation.
    /// </summary>
    private void CloseModal()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(FinancesViewModel)} at {nameof(CloseModal)}: Closing modal");
            _callbackAction?.Invoke();
            // The null-conditional on Navigation skips the pop when no navigation is attached.
            Microsoft.Maui.Controls.Application.Current.Dispatcher.Dispatch(() => Navigation?.PopModalAsync());
        }
        catch (Exception ex)
        {
            HandleRuntimeException(ex, $"FinancesViewModel at {nameof(CloseModal)}: Exception occured at closing FinancesViewModel modal.", "ErrorClose");
        }
    }

    #region Properties

    /// <summary>
    /// Bound by the view; written on reload, after deletions that hit the default, and on
    /// selection.
    /// </summary>
    public PaymentModeItem DefaultPaymentMode
    {
        get { return _defaultPaymentMode; }
        set { SetProperty(ref _defaultPaymentMode, value); }
    }

    /// <summary>
    /// Setting a new collection notifies bindings; Remove calls on the current instance notify
    /// through ObservableCollection itself.
    /// </summary>
    public ObservableCollection<PaymentModeItem> PaymentModes
    {
        get { return _paymentModes; }
        set { SetProperty(ref _paymentModes, value); }
    }

    #endregion
}
