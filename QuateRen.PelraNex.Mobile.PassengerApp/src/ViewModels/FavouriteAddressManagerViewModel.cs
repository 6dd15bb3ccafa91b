/*
 * Shows the passenger's favourite addresses in a modal and lets them add, edit or close. Initalize
 * stores a close callback and starts a load that is not awaited. The load syncs favourites from
 * the server into the local database, reads them back, converts them to UIFavouriteAddress, and
 * groups them as Home, Work, then Other, each sorted by display name. It adds placeholder Home and
 * Work entries when missing, then publishes the result as a new collection. Add and edit open the
 * editor modal with OnFavouriteAddressEditorExited as its exit callback, so the list reloads after
 * every edit.
 */
using System.Linq;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Extensions;
using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    /// <summary>
    /// The viewMolde for FavouritePlaceManager
    /// </summary>
    public class FavouriteAddressManagerViewModel : ViewModel
    {
        #region Privates

        /// <summary>
        /// The onBackButtonPressedCommand backing
        /// </summary>
        private Microsoft.Maui.Controls.Command _onBackButtonPressedCommand;

        /// <summary>
        /// The addNewFavouritePlaceCommand backing
        /// </summary>
        private Microsoft.Maui.Controls.Command _addNewFavouritePlaceCommand;

        /// <summary>
        /// The editFavouritePlaceCommand backing
        /// </summary>
        private Microsoft.Maui.Controls.Command<UIFavouriteAddress> _editFavouritePlaceCommand;

        /// <summary>
        /// The callbackAction backing
        /// </summary>
        private System.Action _callbackAction;

        /// <summary>
        /// The instance of the customer API service
        /// </summary>
        private readonly CustomerAPIService _customerAPIService;

        /// <summary>
        /// The favouritePlaces backing
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<UIFavouriteAddress> _favouritePlaces;

        /// <summary>
        /// The favouritePlacesAreLoading backing
        /// </summary>
        private bool _favouritePlacesAreLoading;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the onBackButtonPressedCommand command
        /// </summary>
        public Microsoft.Maui.Controls.Command OnBackButtonPressedCommand
        {
            get
            {
                // Built on first access and cached in the backing field, so every binding that
                // reads this property gets the same Command instance.
                return _onBackButtonPressedCommand ?? (_onBackButtonPressedCommand = new Microsoft.Maui.Controls.Command(execute: CloseFavouritePlaceManagerModal));
            }
        }

        /// <summary>
        /// Gets the addNewFavouritePlaceCommand command
        /// </summary>
        public Microsoft.Maui.Controls.Command AddNewFavouritePlaceCommand
        {
            get
            {
                return _addNewFavouritePlaceCommand ?? (_addNewFavouritePlaceCommand = new Microsoft.Maui.Controls.Command(execute: AddNewFavouritePlace));
            }
        }

        /// <summary>
        /// Gets the editFavouritePlaceCommand command
        /// </summary>
        public Microsoft.Maui.Controls.Command<UIFavouriteAddress> EditFavouritePlaceCommand
        {
            get
            {
                // The binding supplies the tapped UIFavouriteAddress as the command parameter; a
                // null parameter is still forwarded, and EditFavouritePlace reports it through its
                // error handler.
                return _editFavouritePlaceCommand ?? (_editFavouritePlaceCommand = new Microsoft.Maui.Controls.Command<UIFavouriteAddress>(execute: (UIFavouriteAddress favouritePlaceToEdit) =>
                {
                    this.EditFavouritePlace(favouritePlaceToEdit);
                }));
            }
        }

        /// <summary>
        /// Gets or sets the favouritePlaces
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<UIFavouriteAddress> FavouritePlaces
        {
            get
            {
                return _favouritePlaces;
            }
            set
            {
                // The load method assigns a fresh collection here on every reload instead of
                // changing the existing one, so views pick up new contents through this property.
                SetProperty(backingStore: ref _favouritePlaces, value, propertyName: nameof(FavouritePlaces));
            }
        }

        /// <summary>
        /// Gets or sets the favouritePlacesAreLoading
        /// </summary>
        public bool FavouritePlacesAreLoading
        {
            get
            {
                return _favouritePlacesAreLoading;
            }
            set
            {
                // Set to true at the start of each load and back to false in that load's finally
                // block, whether the load succeeded or failed.
                SetProperty(backingStore: ref _favouritePlacesAreLoading, value, propertyName: nameof(FavouritePlacesAreLoading));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public FavouriteAddressManagerViewModel()
        {
            // Resolved once from the Resolver container when the view model is created, not per
            // request.
            _customerAPIService = Resolver.Resolve<CustomerAPIService>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initalizes the viewmodel with the given parameter.
        /// </summary>
        /// <param name="callBackAction"></param>
        public void Initalize(System.Action callBackAction)
        {
            MobileLogger.Instance.LogInfo($"{nameof(FavouriteAddressManagerViewModel)} at {nameof(Initalize)}: Initalizing {nameof(FavouriteAddressManagerViewModel)}. {nameof(callBackAction)}: {callBackAction != null}");

            // Kept until the modal closes; a null callback is accepted because it is only called
            // with a null-conditional invoke.
            _callbackAction = callBackAction;

            // The returned task is discarded, so Initalize returns before any data arrives; the
            // load catches its own exceptions and closes the modal on failure.
            _ = GetFavouritePlacesFromServerAsync();
        }

        /// <summary>
        /// Gets the favourite places from the server
        /// </summary>
        private async System.Threading.Tasks.Task GetFavouritePlacesFromServerAsync()
        {
            try
            {
                // Locks the interface before the flag is raised, so the user cannot trigger add or
                // edit while the list is being rebuilt.
                await LockUserInterfaceAsync();

                FavouritePlacesAreLoading = true;

                MobileLogger.Instance.LogInfo($"{nameof(FavouriteAddressManagerViewModel)} at {nameof(GetFavouritePlacesFromServerAsync)}: Getting favourite places from server, and setting it into the local database");

                // Server results are written to the local database first; the list shown below is
                // read back from that database rather than taken from the server response.
                await CustomerFavouritePlaceLogic.GetFavouritePlacesFromServerAndStoreInLocalDatabase();

                MobileLogger.Instance.LogInfo($"{nameof(FavouriteAddressManagerViewModel)} at {nameof(GetFavouritePlacesFromServerAsync)}: Getting favourite places from server, and setting it into the local database");

                // Read from local database
                MobileLogger.Instance.LogInfo($"{nameof(FavouriteAddressManagerViewModel)} at {nameof(GetFavouritePlacesFromServerAsync)}: Reading up favourite places from local database, and displaying them to the user");
                Entites.LocalDatabase.FavouritePlaceLite[] favouritePlacesInLocalDatabase = await Managers.PassengerLocalDatabaseManager.PassengerLocalDatabase.GetFavouritePlacesAsync();

                System.Collections.Generic.List<UIFavouriteAddress> favouritePlacesToDisplay = new System.Collections.Generic.List<UIFavouriteAddress>();

                // Make sure the favourite place in local database is not null, and convert it into the UIFavouriteAddress
                if (favouritePlacesInLocalDatabase == null)
                {
                    MobileLogger.Instance.LogInfo($"{nameof(FavouriteAddressManagerViewModel)} at {nameof(GetFavouritePlacesFromServerAsync)}: The favourite places in local database was null");
                    favouritePlacesToDisplay = new System.Collections.Generic.List<UIFavouriteAddress>();
                }
                else
                {
                    // Each stored row is converted with ToUIFavouriteAddress, keeping the database
                    // order until the per-type sorting below.
                    favouritePlacesToDisplay = new System.Collections.Generic.List<UIFavouriteAddress>(favouritePlacesInLocalDatabase.Select((Entites.LocalDatabase.FavouritePlaceLite z) => z.ToUIFavouriteAddress()));
                }

                /* Create a list of all three types of favourite place, sort them by type and then name, and display the list */

                // Home favourite list
                System.Collections.Generic.List<UIFavouriteAddress> favouritePlacesOfTypeHome = new System.Collections.Generic.List<UIFavouriteAddress>();
                // Example: stored entries Home "Flat", Other "Gym" and Other "Aunt", with no Work
                // entry, end up as Flat, a Work placeholder, Aunt, Gym.
                favouritePlacesOfTypeHome.AddRange(favouritePlacesToDisplay.Where(fp => fp.Type == CommonMobileEnumValues.FavouritePlaceType.Home).OrderBy(fp => fp.DisplayName));

                // Work favourite list
                System.Collections.Generic.List<UIFavouriteAddress> favouritePlacesOfTypeWork = new System.Collections.Generic.List<UIFavouriteAddress>();
                favouritePlacesOfTypeWork.AddRange(favouritePlacesToDisplay.Where(fp => fp.Type == CommonMobileEnumValues.FavouritePlaceType.Work).OrderBy(fp => fp.DisplayName));

                // Regular favourite list
                System.Collections.Generic.List<UIFavouriteAddress> favouritePlacesOfTypeRegular = new System.Collections.Generic.List<UIFavouriteAddress>();
                // Only entries typed Other go into this group; an entry whose type is none of
                // Home, Work or Other is left out of the displayed list.
                favouritePlacesOfTypeRegular.AddRange(favouritePlacesToDisplay.Where(fp => fp.Type == CommonMobileEnumValues.FavouritePlaceType.Other).OrderBy(fp => fp.DisplayName));

                // Add the default ones if none exists
                if (!favouritePlacesOfTypeHome.Any())
                {
                    // The Home placeholder has a null Address, so the Home slot is always listed
                    // and can be passed to the editor like a stored entry.
                    favouritePlacesOfTypeHome.Add(new UIFavouriteAddress()
                    {
                        Type = CommonMobileEnumValues.FavouritePlaceType.Home,
                        Address = null
                    });
                }
                // Same rule for Work: at most one placeholder is added, and only when no stored
                // Work entry exists.
                if (!favouritePlacesOfTypeWork.Any())
                {
                    favouritePlacesOfTypeWork.Add(new UIFavouriteAddress()
                    {
                        Type = CommonMobileEnumValues.FavouritePlaceType.Work,
                        Address = null
                    });
                }

                // Sets the favourite places
                System.Collections.Generic.List<UIFavouriteAddress> favouritePlacesToSet = new System.Collections.Generic.List<UIFavouriteAddress>();

                // The append order fixes the display order: every Home entry, then every Work
                // entry, then every Other entry.
                favouritePlacesToSet.AddRange(favouritePlacesOfTypeHome);
                favouritePlacesToSet.AddRange(favouritePlacesOfTypeWork);
                favouritePlacesToSet.AddRange(favouritePlacesOfTypeRegular);

                this.FavouritePlaces = new System.Collections.ObjectModel.ObservableCollection<UIFavouriteAddress>(favouritePlacesToSet);
            }
            catch (System.Exception e)
            {
                // On any failure in the sync, read or conversion, the error is handled and the
                // modal is closed, so the user is not left facing an incomplete list.
                CommonRuntimeErrorHandler.HandleRuntimeException(e, $"{nameof(FavouriteAddressManagerViewModel)} at {nameof(GetFavouritePlacesFromServerAsync)}: Could not get favourite places, exception occured", "FavouritePlaceSelectorViewModelGetError");

                CloseFavouritePlaceManagerModal();
            }
            finally
            {
                // Runs on both success and failure, so the loading flag and the interface lock are
                // always released.
                FavouritePlacesAreLoading = false;
                UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Close the current model
        /// </summary>
        private async void CloseFavouritePlaceManagerModal()
        {
            try
            {
                // Locking first keeps the close path from running at the same time as another
                // command.
                await LockUserInterfaceAsync();

                MobileLogger.Instance.LogInfo($"{nameof(FavouriteAddressManagerViewModel)} at {nameof(CloseFavouritePlaceManagerModal)}: Closing Favourite place manager");

                // The caller's callback runs before the pop is dispatched, so the caller is
                // notified while this modal is still on the stack.
                _callbackAction?.Invoke();

                // Close the view
                Microsoft.Maui.Controls.Application.Current.Dispatcher.Dispatch(action: () =>
                {
                    // With no Navigation set, nothing is popped, but the callback above has
                    // already run.
                    this.Navigation?.PopModalAsync(animated: true);
                });
            }
            catch (System.Exception e)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(e, $"{nameof(FavouriteAddressManagerViewModel)} at {nameof(CloseFavouritePlaceManagerModal)}: Exception occured at closing {nameof(FavouriteAddressManagerViewModel)} modal.", "FavouritePlaceSelectorViewModelCloseError");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Adds a new favourite place
        /// </summary>
        async void AddNewFavouritePlace()
        {
            try
            {
                await LockUserInterfaceAsync();

                MobileLogger.Instance.LogInfo($"{nameof(FavouriteAddressManagerViewModel)} at {nameof(AddNewFavouritePlace)}: User pressed add new favourite place.");

                // Opens FavouritePlaceEditor Viewmodel
                await this.Navigation.PushModalAsync<FavouritePlaceEditorViewModel>((FavouritePlaceEditorViewModel vm, Microsoft.Maui.Controls.Page v) =>
                {
                    // Passing null as the second argument opens the editor for a new entry;
                    // OnFavouriteAddressEditorExited reloads the list when the editor exits.
                    vm.Initalize(OnFavouriteAddressEditorExited, null);
                });
            }
            catch (System.Exception e)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(e, $"{nameof(FavouriteAddressManagerViewModel)} at {nameof(AddNewFavouritePlace)}: Could not add new favourite place, exception occured.", "FavouritePlaceManagerViewModelCouldNotAddNewFavouriteAddress");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Edits a favourite place
        /// </summary>
        /// <param name="favouritePlaceToEdit"></param>
        async void EditFavouritePlace(UIFavouriteAddress favouritePlaceToEdit)
        {
            try
            {
                await LockUserInterfaceAsync();

                MobileLogger.Instance.LogInfo($"{nameof(FavouriteAddressManagerViewModel)} at {nameof(EditFavouritePlace)}: User pressed edit favourite place. {nameof(favouritePlaceToEdit)}: {favouritePlaceToEdit}");

                // A null parameter is turned into an exception, so it goes through the same
                // handler and UI unlock as any other failure.
                if (favouritePlaceToEdit == null)
                {
                    throw new System.Exception("favouritePlaceToEdit was null!");
                }

                // Opens FavouritePlaceEditor Viewmodel
                await this.Navigation.PushModalAsync<FavouritePlaceEditorViewModel>((FavouritePlaceEditorViewModel vm, Microsoft.Maui.Controls.Page v) =>
                {
                    // The selected entry is handed to the editor, including a Home or Work
                    // placeholder with a null Address.
                    vm.Initalize(OnFavouriteAddressEditorExited, favouritePlaceToEdit);
                });
            }
            catch (System.Exception e)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(e, $"{nameof(FavouriteAddressManagerViewModel)} at {nameof(EditFavouritePlace)}: Could not edit favourite place ({favouritePlaceToEdit?.ToDebugString()}), exception occured.", "FavouritePlaceManagerViewModelCouldNotEditFavouritePlace");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Fires whenever the editor view is exited.
        /// </summary>
        void OnFavouriteAddressEditorExited()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(FavouriteAddressManagerViewModel)} at {nameof(OnFavouriteAddressEditorExited)}: {nameof(FavouritePlaceEditorViewModel)} is exited to {nameof(FavouriteAddressManagerViewModel)}");

                // Set favourites again, since this is a single view, and in a stack, that might have changed.
                _ = this.GetFavouritePlacesFromServerAsync();
            }
            catch (System.Exception e)
            {
                // Only exceptions thrown while logging or starting the reload reach here; failures
                // inside the load are handled by the load itself.
                CommonRuntimeErrorHandler.HandleRuntimeException(e, $"{nameof(FavouriteAddressManagerViewModel)} at {nameof(OnFavouriteAddressEditorExited)}: Could not handle {nameof(FavouritePlaceEditorViewModel)} exit, exception occured.", "FavouritePlaceManagerViewModelCouldNotHandleEditorExit");
            }
        }

        #endregion
    }
}
