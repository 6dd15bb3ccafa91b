using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using Microsoft.Maui.Controls;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;

#region Commands

/*
    Commands are handled abit differently due to 
    The MAUI auto contruction capabilities.
    A command may be contructed multiple times and therefore
    We cannot doubleinitalize them causing crash
 */

#endregion

public class FavouritePlaceEditorViewModel : ViewModel
{
    #region Fields

    /// <summary>
    /// Delegate action to call when back button is pressed
    /// </summary>
    #region OnBackButtonPressedCommand
    private Command? _onBackButtonPressedCommand;
    /// <summary>
    /// Commands are created lazily on first read, so repeated reads from bindings return the same
    /// instance.
    /// </summary>
    public Command OnBackButtonPressedCommand => _onBackButtonPressedCommand ??= new(() =>
    {
        CloseFavouritePlaceEditorModal(false);
    });
    #endregion

    // Save
    private Command? _saveButtonCommand;
    public Command SaveButtonCommand => _saveButtonCommand ??= new(PrepareFavouritePlaceToSave);

    // Open autocomplete
    private Command? _openAutoCompleteSelectorCommand;
    public Command OpenAutoCompleteSelectorCommand => _openAutoCompleteSelectorCommand ??= new(OpenAutoCompleteSelector);
    #region DeleteFavouritePlaceCommand
    private Command? _deleteFavouritePlaceCommand;
    public Command DeleteFavouritePlaceCommand => _deleteFavouritePlaceCommand ??= new(() =>
    {
        DeleteFavouritePlace();
    });
    #endregion

    #endregion

    #region Private Fields

    /// <summary>
    /// A delegate method for the Editor to call back when we want to call it back
    /// </summary>
    private Action? _callBackAction;

    /// <summary>
    /// The favourite place that is being edited
    /// </summary>
    private UIFavouriteAddress? _underEditingAddress;
    #endregion

    #region Service Parameters

    private CustomerAPIService _customerAPIService;
    private PassengerAppPreferenceCache _preferenceCache;
    #endregion

    #region Backing properties

    /// <summary>
    /// The current selected address, hols the Address and the Signified adrdress details
    /// </summary>
    private UIAddress? _selectedAddress;
    /// <summary>
    /// The custom name of the entry
    /// </summary>
    private string? _customName;
    /// <summary>
    /// Can edit the custom name, false for Home and contact centers
    /// </summary>
    private bool _canEditCustomName;
    #endregion

    #region Constructors

    /// <summary>
    /// Constructor from IOC container
    /// </summary>
    public FavouritePlaceEditorViewModel()
    {

        // Services are resolved from the container because the page builds this view model with
        // the parameterless constructor.
        _customerAPIService = Resolver.Resolve<CustomerAPIService>();
        _preferenceCache = Resolver.Resolve<PassengerAppPreferenceCache>();

    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Initalize the view model with the action to call back once the modal is closed
    /// </summary>
    /// <param name="callbackAction"></param>
    public async void Initalize(Action callbackAction, UIFavouriteAddress? addressToEdit = null)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(FavouritePlaceEditorViewModel)} at {nameof(Initalize)}: Initalizing {nameof(FavouritePlaceEditorViewModel)}. {nameof(callbackAction)}: {callbackAction?.Method.Name}, {nameof(callbackAction)}: {callbackAction != null}, {nameof(addressToEdit)}: {addressToEdit?.ToDebugString()}");
            await LockUserInterfaceAsync();
            _callBackAction = callbackAction;

            // If we are not editing,
            if (addressToEdit == null)
            {
                MobileLogger.Instance.LogInfo($"{nameof(FavouritePlaceEditorViewModel)} at {nameof(Initalize)}: There was no address to edit");

                // Clear fields
                SelectedAddress = null;
                CustomName = null;

                // We can edit the custom name always when we create
                CanEditCustomName = true;
            }
            else
            {
                MobileLogger.Instance.LogInfo($"{nameof(FavouritePlaceEditorViewModel)} at {nameof(Initalize)}: Editing existing address. {nameof(addressToEdit)}: {addressToEdit}");

                // Set only when editing; on the create path the field keeps whatever an earlier
                // Initalize left in it.
                _underEditingAddress = addressToEdit;
                SelectedAddress = addressToEdit;
                CustomName = addressToEdit.DisplayCustomName;

                // Not able to change home name or call center names
                if (_underEditingAddress.Type == Common.Entities.CommonMobileEnumValues.FavouritePlaceType.Other)
                {
                    CanEditCustomName = true;
                }
                else
                {
                    CanEditCustomName = false;
                }
            }

            // CanDeleteFavouritePlace depends on _underEditingAddress and CanEditCustomName, which
            // have no change notification of their own, so the view is told once here after both
            // are set.
            NotifyPropertyChanged(nameof(CanDeleteFavouritePlace));
        }
        finally
        {
            UnlockUserInterfaceAsync();
        }
    }
    #endregion

    #region Commands

    /// <summary>
    ///  Close by either saving or not saving
    /// </summary>
    /// <param name="callback"></param>
    private async void CloseFavouritePlaceEditorModal(bool callback)
    {
        try
        {
            await LockUserInterfaceAsync();
            MobileLogger.Instance.LogInfo($"{nameof(FavouritePlaceEditorViewModel)} at {nameof(CloseFavouritePlaceEditorModal)}: Closing Favourite Place editor modal. Need to call back?: {callback}");
            if (callback)
            {
                if(_callBackAction == null)
                {
                    // Closing with a callback before Initalize set one is reported through the
                    // catch below instead of closing silently.
                    throw new Exception("Needed to call back, but callback action was null!");
                }
                // The callback runs before the pop is dispatched, so the opener sees the change
                // while this modal is still on screen.
                _callBackAction();
            }
            // The pop goes through the dispatcher and is queued behind any earlier dispatched
            // actions; by the time it runs, a different modal may be on top.
            Application.Current!.Dispatcher.Dispatch(() =>
            {
                // IMPROTANT! This dispatcher action will be delayed by other dispatcher actions, so it can close the wrong view
                Navigation?.PopModalAsync();
            });

        }
        catch (Exception e)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(e, $"{nameof(FavouritePlaceEditorViewModel)} at {nameof(CloseFavouritePlaceEditorModal)}: Could not close favourite place editor modal, exception occured", "FavouritePlaceEditorCouldNotCloseModal");
        }
        finally
        {
            UnlockUserInterfaceAsync();
        }
    }

    /// <summary>
    /// Prepares the favourite place to save on the server
    /// </summary>
    private async void PrepareFavouritePlaceToSave()
    {
        try
        {
            await LockUserInterfaceAsync();
            MobileLogger.Instance.LogInfo($"{nameof(FavouritePlaceEditorViewModel)} at {nameof(PrepareFavouritePlaceToSave)}: Preparing favourite place to save. {nameof(SelectedAddress)}: {SelectedAddress}, {nameof(CustomName)}: {CustomName}");

            // Each validator returns false and stops the save at the first invalid field; the name
            // is checked first, then the address, then city and street.
            if (!FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(CustomName, nameof(CustomName), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("FavouritePlaceEditorCustomName")))
            {
                MobileLogger.Instance.LogInfo($"{nameof(FavouritePlaceEditorViewModel)} at {nameof(PrepareFavouritePlaceToSave)}: The {CustomName} was invalid");
                return;
            }

            if(SelectedAddress == null)
            {
                MobileLogger.Instance.LogInfo($"{nameof(FavouritePlaceEditorViewModel)} at {nameof(PrepareFavouritePlaceToSave)}: The {SelectedAddress} was null");

                DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorTitleValidationError"),
                                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("FavouritePlaceEditorSelectAddressErrorBody"),
                                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("Fix"), null);
                return;
            }

            // Both city and street must be present, so a search result without them cannot be
            // saved even though an address was picked.
            if(!FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(SelectedAddress.Address.City, nameof(SelectedAddress.Address.City), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelCity")))
            {
                return;
            }

            if(!FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(SelectedAddress.Address.Street, nameof(SelectedAddress.Address.Street), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelStreet")))
            {
                return;
            }

            // There will only ever be 1 home, user cannot create new home.
            // User can by defalt not create new contact center as well
            // User can create new however many bookmarks he desires

            UIFavouriteAddress toSave = _underEditingAddress ?? new UIFavouriteAddress()
            {
                Type = Common.Entities.CommonMobileEnumValues.FavouritePlaceType.Other
            };

            toSave.ClientCustomName = CustomName;
            // SelectedAddress was checked for null above, so the conditional access only guards
            // the types.
            toSave.Address = SelectedAddress?.Address;

            // Not awaited, so the finally below unlocks the interface while the save may still be
            // running; SaveFavouriteAddressOnServer takes its own lock and handles its own
            // exceptions.
            SaveFavouriteAddressOnServer(toSave);


        }
        catch(Exception e)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(e, $"{nameof(FavouritePlaceEditorViewModel)} at {nameof(PrepareFavouritePlaceToSave)}: Could not prepare the save of favourite address, exception occured.", "FavouritePlaceEditorErrorPrepareFavouriteAddress");
        }
        finally
        {
            UnlockUserInterfaceAsync();
        }
    }

    /// <summary>
    /// Open the autocomplete selector
    /// </summary>
    private async void OpenAutoCompleteSelector()
    {
        try
        {
            await LockUserInterfaceAsync();
            MobileLogger.Instance.LogInfo($"{nameof(FavouritePlaceEditorViewModel)} at {nameof(OpenAutoCompleteSelector)}: Opening autocomplete address selector");
            // Make the view model (NOTE when args is viewmodels are initalized at once, so the args data passing happens here)
            await Navigation?.PushModalAsync<AutoCompleteSelectorViewModel>((AutoCompleteSelectorViewModel vm, Page v) =>
            {
                // The modal page's view model is only created during the push, so the callback and
                // current address are handed over in this delegate.
                vm.Initalize(OnAddressSelectedFromAutoCompletePage, SelectedAddress?.Address);
            });
        }
        catch (Exception e)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(e, $"{nameof(FavouritePlaceEditorViewModel)} at {nameof(OpenAutoCompleteSelector)}: Could not open address autocomplete selector, exception occured.", "FavouritePlaceEditorCouldNotOpenAddressAutoCompleter");
        }
        finally
        {
            UnlockUserInterfaceAsync();
        }
    }

    /// <summary>
    /// On a address was selected from the autocomplete page
    /// </summary>
    /// <param name="selectedAddress"></param>
    private void OnAddressSelectedFromAutoCompletePage(AddressServiceArea? selectedAddress)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(FavouritePlaceEditorViewModel)} at {nameof(OnAddressSelectedFromAutoCompletePage)}: Addres selected on autocomplete page: {nameof(selectedAddress)}: {selectedAddress?.ToDebugString()}");

            // A null selection from the autocomplete page still produces a UIAddress wrapping a
            // null Address, not a null SelectedAddress.
            SelectedAddress = new((Address?)selectedAddress);

        }
        catch (Exception e)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(e, $"{nameof(FavouritePlaceEditorViewModel)} at {nameof(OnAddressSelectedFromAutoCompletePage)}: Could not handle address selection from autocomplete page, exception occured.", "FavouritePlaceEditorCouldNotSelectAddressFromAddressAutoCompleter");
        }
    }

    /// <summary>
    /// Saves the favourite address on the server
    /// </summary>
    /// <param name="toSave"></param>
    /// <returns></returns>
    private async Task SaveFavouriteAddressOnServer(UIFavouriteAddress toSave)
    {
        try
        {
            await LockUserInterfaceAsync();
            MobileLogger.Instance.LogInfo($"{nameof(FavouritePlaceEditorViewModel)} at {nameof(SaveFavouriteAddressOnServer)}: Saving favourite place on server. {nameof(toSave)}: {toSave}");

            // The only caller never passes null, but if it happens the editor closes without
            // calling back.
            if (toSave == null)
            {
                MobileLogger.Instance.LogWarning($"{nameof(FavouritePlaceEditorViewModel)} at {nameof(SaveFavouriteAddressOnServer)}: The {nameof(toSave)} was null!");
                // Called without await; the close runs its own lock and error handling.
                CloseFavouritePlaceEditorModal(false);
                return;
            }

            // If not exist
            if (toSave.ServerId < 1)
            {
                MobileLogger.Instance.LogInfo($"{nameof(FavouritePlaceEditorViewModel)} at {nameof(SaveFavouriteAddressOnServer)}: The address is new address, calling {nameof(_customerAPIService.CreateFavouriteLocation)}");

                // ServerId below 1 means the place has never been stored, so it is created rather
                // than updated. The name sent is CustomName, which PrepareFavouritePlaceToSave
                // also copied into ClientCustomName just before.
                if (await APIResponseHandler.HandleApiResponse(await _customerAPIService.CreateFavouriteLocation(toSave.Address, CustomName, toSave.Type, _preferenceCache.CustomerID, null)))
                {
                    MobileLogger.Instance.LogInfo($"{nameof(FavouritePlaceEditorViewModel)} at {nameof(SaveFavouriteAddressOnServer)}: New address save was success on server.");

                    CloseFavouritePlaceEditorModal(true);
                }
                else
                {
                    MobileLogger.Instance.LogInfo($"{nameof(FavouritePlaceEditorViewModel)} at {nameof(SaveFavouriteAddressOnServer)}: New address save was unsuccess on server. :(");
                }
            }
            // User is updating;
            else
            {
                MobileLogger.Instance.LogInfo($"{nameof(FavouritePlaceEditorViewModel)} at {nameof(SaveFavouriteAddressOnServer)}: The address was an existing address, calling {nameof(_customerAPIService.CreateFavouriteLocation)}");
                // An existing place keeps its ServerId and Type; only the address and name change
                // on the server.
                if(await APIResponseHandler.HandleApiResponse(await _customerAPIService.UpdateFavouriteLocation(toSave.Address, CustomName, toSave.Type, _preferenceCache.CustomerID, toSave.ServerId)))
                {
                    MobileLogger.Instance.LogInfo($"{nameof(FavouritePlaceEditorViewModel)} at {nameof(SaveFavouriteAddressOnServer)}: Existing address save was success on server.");

                    CloseFavouritePlaceEditorModal(true);
                }
                else
                {
                    MobileLogger.Instance.LogInfo($"{nameof(FavouritePlaceEditorViewModel)} at {nameof(SaveFavouriteAddressOnServer)}: Existing address save was unsuccess on server.");
                }

            }

        }
        catch(Exception e)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(e, $"{nameof(FavouritePlaceEditorViewModel)} at {nameof(SaveFavouriteAddressOnServer)}: Could not save favourite address to the server, exception occured", "FavouritePlaceEditorCouldNotSaveFavouriteAddress");
        }
        finally
        {
            UnlockUserInterfaceAsync();
        }

    }

    /// <summary>
    /// Deletes the favourite place from the server
    /// </summary>
    private async void DeleteFavouritePlace()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(FavouritePlaceEditorViewModel)} at {nameof(DeleteFavouritePlace)}: User pressed delete favourite place. {nameof(_underEditingAddress)}: {_underEditingAddress}");

            // Does nothing is null
            if (_underEditingAddress == null)
            {
                return;
            }

            if (await DialogHelper.DisplayYesNoDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("FavouritePlaceManagerViewModelDeleteQuestionTitle"),
                                                  TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("FavouritePlaceManagerViewModelDeleteQuestionContent"),
                                                  TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("FavouritePlaceManagerViewModelDeleteQuestionYes"),
                                                  TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("FavouritePlaceManagerViewModelDeleteQuestionNo")))
            {
                await LockUserInterfaceAsync();
                // The lock is released before the response is handled, so the dialog shown by
                // HandleApiResponse is not behind a locked interface.
                ApiResponseBase response;
                try
                {
                    response = await _customerAPIService.DeleteFavouriteLocation(_underEditingAddress.ServerId);
                }
                finally
                {
                    UnlockUserInterfaceAsync();
                }
                // False only if not successfull in API
                if (await APIResponseHandler.HandleApiResponse(response))
                {
                    // Closing with callback true lets the opener refresh its list after the
                    // delete.
                    CloseFavouritePlaceEditorModal(true);
                }
            }
            else
            {
                MobileLogger.Instance.LogInfo($"{nameof(FavouritePlaceEditorViewModel)} at {nameof(DeleteFavouritePlace)}: User cancelled the deletation of the favourite place. {nameof(_underEditingAddress)}: {_underEditingAddress}");

            }
             
        }
        catch (Exception e)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(e, $"{nameof(FavouritePlaceEditorViewModel)} at {nameof(DeleteFavouritePlace)}: Could not delete favourite place ({_underEditingAddress?.ToDebugString()}), exception occured.", "FavouritePlaceManagerViewModelCouldNotDeleteFavouritePlace");
        }

    }
    #endregion

    #region Properties

    /// <summary>
    /// The selected address as string, only for displaying purposes
    /// </summary>
    public string? SelectedAddressString
    {
        get => SelectedAddress?.DisplayAddressString;
        set
        {
            // This property binds with the subselect button
            // The value here, in get, is always null.
            // BUT, if the value IS NOT null (as in user makes new selection, and hits select, and presses back)
            // We must clear the variable (set its value to null)
            if (string.IsNullOrWhiteSpace(value))
            {
                SelectedAddress = null;
            }
        }
    }

    /// <summary>
    /// The selected address
    /// </summary>
    public UIAddress? SelectedAddress
    {
        get => _selectedAddress;
        set
        {
            SetProperty(ref _selectedAddress, value);
            // SelectedAddressString has no backing field, so every change of SelectedAddress must
            // raise it as well.
            NotifyPropertyChanged(() => SelectedAddressString);
        }
    }

    /// <summary>
    /// User given name for the favourite place
    /// </summary>
    public string? CustomName
    {
        get => _customName;
        set => SetProperty(ref _customName, value);
    }

    /// <summary>
    /// The can edit name
    /// </summary>
    public bool CanEditCustomName
    {
        get => _canEditCustomName;
        set => SetProperty(ref _canEditCustomName, value);
    }

    /// <summary>
    /// True if there is something to delete (false if creating new)
    /// </summary>
    public bool CanDeleteFavouritePlace => _underEditingAddress != null && CanEditCustomName;
    #endregion
}
