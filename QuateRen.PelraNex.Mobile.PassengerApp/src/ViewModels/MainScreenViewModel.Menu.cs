/*
 * Handles the main screen's menu actions: opening modal pages and the hamburger menu, reacting
 * when those pages close, building the ability-and-note summary for the driver, and picking a B2B
 * cost center or a voucher offered by the server. Most handlers share one pattern: lock the user
 * interface, log, push a modal through Navigation with an initializer lambda that may hand the
 * child view model a callback, and unlock in a finally block. Callbacks such as OnProfileChanged,
 * OnFinancesModalExited and OnSettingsPageExited run after a child page and reload what that page
 * may have changed: names and profile image from the preference cache, payment modes, abilities,
 * favourite places and previous rides. Each method catches its own exceptions; user-facing
 * failures go to CommonRuntimeErrorHandler with a translation key, and background ones are only
 * logged.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.Mobile.Common.Exceptions;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Tasks;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Constans;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase;
using QuateRen.PelraNex.Mobile.PassengerApp.Helpers;
using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using Java.Sql;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml.Diagnostics;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Platform;
using Newtonsoft.Json;
using System;
using System.Buffers.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Threading.Tasks;
using System.Transactions;
using Command = Microsoft.Maui.Controls.Command;
using Task = System.Threading.Tasks.Task;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    public partial class MainScreenViewModel : ViewModel
    {
        /// <summary>
        /// Because this is async void, no caller can await it or observe its exceptions, so the
        /// try/catch here is the only place its failures are handled.
        /// </summary>
        private async void OpenProfilePage()
        {
            try
            {
                await LockUserInterfaceAsync();
                MobileLogger.Instance.LogInfo($"MainScreenViewModel at OpenProfilePage: Opening profile page modal");

                // The initializer passes OnProfileChanged, so the profile page can call back into
                // this view model after an edit; the lambda's second parameter is not used.
                await Navigation?.PushModalAsync<ProfilePageViewModel>((v, s) =>
                {
                    v.Initalize(OnProfileChanged);
                });
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, "MainScreenViewModel at OpenProfilePage: Exception occured at opening OpenProfilePage.", "MainScreenViewCouldNotOpenFavouritePlaceSelector");
            }
            finally
            {
                // The finally block releases the lock whether the push succeeded or threw; the
                // unlock call is started without being awaited.
                UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Runs as the profile page's callback, which passes no arguments, so the new names are
        /// read from the preference cache rather than from the caller.
        /// </summary>
        private async void OnProfileChanged()
        {
            try
            {
                FirstName = _passengerAppPreferenceCache.FirstName;
                LastName = _passengerAppPreferenceCache.LastName;

                // The picture is downloaded first and the local file is checked afterwards; if the
                // download throws, the catch below runs and ProfileImage keeps its previous value.
                await ImageLogic.GetAndSaveProfilePictureFromServer();
                // If the download finished but left no file at ProfilePicturePath, ProfileImage is
                // set to null instead of a path to a missing file.
                if (File.Exists(PassengerAppConstans.ProfilePicturePath))
                {
                    this.ProfileImage = PassengerAppConstans.ProfilePicturePath;
                }
                else
                {
                    this.ProfileImage = null;
                }
            }
            catch(Exception ex)
            {
                // Errors here are only logged; no dialog is shown to the user.
                MobileLogger.Instance.LogException(ex, $"MainScreenViewModel at OnProfileChanged: Could not handle Profile change on MainScreenViewModel");
            }
        }

        /// <summary>
        /// Callback for when the finances modal closes: payment modes, including bank cards and
        /// vouchers, are reloaded while the UI is locked.
        /// </summary>
        private async void OnFinancesModalExited()
        {
            try
            {
                await LockUserInterfaceAsync();
                MobileLogger.Instance.LogInfo($"MainScreenViewModel at OnFinancesModalExited: User exited from finances modal, re getting available bank cards, and vouchers");

                await RefreshPaymentModes();
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, $"MainScreenViewModel at OnFinancesModalExited: Could not handle finance modal exit, exception occured");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Builds the single display string AbilityAndNoteToDriver from the selected extra
        /// abilities and the note, then returns the UI to the car type selector and starts fetching
        /// a new offer.
        /// </summary>
        private void OnAbilitiesChanged()
        {
            try
            {
                #region AbilityAndNote for desplay

                // The placeholder text is used only when the note is blank and the ability list
                // exists with nothing selected. If AvailableExtraAbilities is null, Any yields
                // null, and null == false is false, so the else branch runs; with a blank note the
                // result stays null rather than the placeholder.
                if (string.IsNullOrWhiteSpace(NoteToDriver) && 
                    AvailableExtraAbilities?.Any(z => z.IsSelected) == false
                    )
                {
                    AbilityAndNoteToDriver = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_MainScreen_EmptyAbilityAndNote");
                }
                else
                {
                    // Starting from null works because string concatenation treats null as empty,
                    // so the appends below build the text from scratch.
                    AbilityAndNoteToDriver = null;

                    if (AvailableExtraAbilities?.Any(z => z.IsSelected) == true)
                    {
                        AbilityAndNoteToDriver += TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_MainScreen_Abilities");
                        AbilityAndNoteToDriver += " ";
                        // Example: with abilities A and B selected and the note Ring twice, the
                        // result is the abilities label, a space, A, B, a space, then the note
                        // label joined directly to Ring twice. No separator is added between the
                        // note label and the note, so any spacing there has to come from the
                        // translation.
                        AbilityAndNoteToDriver += string.Join(", ", AvailableExtraAbilities.Where(z => z.IsSelected).Select(z => z.DisplayName));
                    }

                    if (!string.IsNullOrWhiteSpace(NoteToDriver))
                    {
                        // The space is added only when ability text came first, so a note on its
                        // own starts directly with the note label.
                        if(!string.IsNullOrWhiteSpace(AbilityAndNoteToDriver))
                        {
                            AbilityAndNoteToDriver += " ";
                        }

                        AbilityAndNoteToDriver += TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_MainScreen_Note");
                        AbilityAndNoteToDriver += NoteToDriver;
                    }
                }

                #endregion AbilityAndNote for desplay

                // The mode switch happens before the offer request, so the selector is shown while
                // the offer is still loading.
                this.ChangeUIMode(PassengerAppEnumValues.MainScreenViewUIMode.CarTypeSelector);

                // The discard starts GetOfferAsync without awaiting it: this method returns before
                // the offer arrives, and exceptions from that task are not caught by the catch
                // below.
                _ = GetOfferAsync();
            }
            catch (Exception ex)
            {
                MobileLogger.Instance?.LogException(ex, $"Could not handle changed abilities, exception occured");
            }
        }

        /// <summary>
        /// Selects the voucher offered by the server by its id, but only if there are local vouchers
        /// and the selected payment mode is bank card.
        /// </summary>
        /// <param name="id"></param>
        public void SelectOfferedVoucherById(long? id)
        {
            try
            {
                // With no id, the method returns at once and SelectedVoucher keeps its current
                // value.
                if(!id.HasValue)
                {
                    return;
                }

                // A null or empty local list means the id cannot be matched, so it is logged as a
                // warning and ignored.
                if (AvailableVouchers == null || AvailableVouchers.Count == 0)
                {
                    MobileLogger.Instance.LogWarning($"{nameof(MainScreenViewModel)} at {nameof(SelectOfferedVoucherById)}: No available vouchers in local, but the server sent back a voucher id: {id}");
                    return;
                }

                // A voucher is applied here only when card payment mode is selected; for any other
                // mode the id is logged and ignored.
                if (SelectedPaymentModeItem.PaymentMode != CommonMobileEnumValues.PaymentModeType.Card)
                {
                    MobileLogger.Instance.LogWarning($"MainScreenViewModel at SelectOfferedVoucherById: The server sent back a voucher id for the offer, but the payment mode is not bank card.");
                    return;
                }

                // If no local voucher has a matching ServerID, FirstOrDefault sets SelectedVoucher
                // to null and clears any earlier selection; the log line below then shows that
                // null result.
                SelectedVoucher = AvailableVouchers.FirstOrDefault(z => z.ServerID == id);

                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(SelectOfferedVoucherById)}: Selected voucher by server is: {SelectedVoucher?.ToDebugString()}");
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, $"{nameof(MainScreenViewModel)} at {nameof(SelectOfferedVoucherById)}: Could not select offer by id: {id}, exception occured");
            }
        }

        /// <summary>
        /// Return <see langword="true"/> it it's safe to accept the click on "Rendelés feladása" button
        /// </summary>
        /// <returns></returns>
        private async Task<bool> GetCostCentersForB2BPaymentMode()
        {
            try
            {
                // Returns true only when the order can go ahead with no further input, either
                // because a single fixed cost center was stored or because none is needed. Returns
                // false when the mode is not B2B, when a chooser modal is opened and selection
                // continues in OnCostCenterSelected, when the API response is rejected, or on an
                // exception.
                await LockUserInterfaceAsync();

                if (SelectedPaymentModeItem.PaymentMode != CommonMobileEnumValues.PaymentModeType.B2B)
                {
                    return false;
                }

                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(GetCostCentersAPIResponse)}: Getting CostCenters for Payment mode: {SelectedPaymentModeItem?.ToDebugString()}");
                // The lookup key is the B2B asset type, mapped to a payment asset type, together
                // with the asset id and the user's phone number from the preference cache.
                GetCostCentersAPIResponse apiResponse = await _paymentAPIService.GetCostCentersByB2BAssetIdAndPhoneNumber(SelectedPaymentModeItem.B2BPaymentData.Type.MapToPaymentAssetType(), SelectedPaymentModeItem.B2BPaymentData.AssetId, _passengerAppPreferenceCache.PhoneNumber);

                // When HandleApiResponse returns false, the else branch at the end switches the
                // payment mode to cash.
                if (await APIResponseHandler.HandleApiResponse(apiResponse))
                {
                    // IsPINCodeNeeded only affects logging in this method; nothing below branches
                    // on it.
                    if(apiResponse.IsPINCodeNeeded)
                    {
                        MobileLogger.Instance.LogInfo("MainScreenViewModel at GetCostCentersForB2BPaymentMode: PIN Code is required for this B2B payment mode. Displaying PIN Code enter popup.");
                    }

                    if (apiResponse.CostCenters != null && apiResponse.CostCenters.Count > 0)
                    {
                        // Example: for the list ["X"] with custom cost centers not allowed, X is
                        // stored as CostCenterId and true is returned. For ["X", "Y"], or for
                        // ["X"] with custom entries allowed, the chooser opens and false is
                        // returned.
                        if(apiResponse.CostCenters.Count == 1 && !apiResponse.IsCustomCostCenterAllowed)
                        {
                            MobileLogger.Instance.LogInfo($"MainScreenViewModel at GetCostCentersForB2BPaymentMode: Selecting the only one costcenter automatically: {apiResponse.CostCenters.First()}.");
                            SelectedPaymentModeItem.B2BPaymentData.CostCenterId = apiResponse.CostCenters.First();
                            return true;
                        }
                        else
                        {
                            MobileLogger.Instance.LogInfo("MainScreenViewModel at GetCostCentersForB2BPaymentMode: More than one CostCenters are available or dynamic cost center add allowed, displaying a cost center chooser.");

                            await Navigation.PushModalAsync<CostCenterChooserViewModel>((v, p) =>
                                { 
                                    // Each name from the server becomes an unselected, non-dynamic
                                    // UICostCenter; the custom-allowed and required flags go to
                                    // the chooser, which reports the user's pick through
                                    // OnCostCenterSelected.
                                    v.Initialize(apiResponse.CostCenters?.Select(z => new UICostCenter() { Name = z, IsSelected = false, IsDynamic = false}).ToList(), null, apiResponse.IsCustomCostCenterAllowed, apiResponse.IsCostCenterRequired, OnCostCenterSelected);
                                });

                            return false;
                        }                        
                    }
                    else if(apiResponse.IsCustomCostCenterAllowed)
                    {
                        // Reached when the server list is null or empty but custom entries are
                        // allowed; the chooser opens with an empty list, so the only option is to
                        // enter a cost center by hand.
                        MobileLogger.Instance.LogInfo("MainScreenViewModel at GetCostCentersForB2BPaymentMode: No costcenters available for choose, but dynamic costcenter add is allowed.");

                        await Navigation.PushModalAsync<CostCenterChooserViewModel>((v, p) =>
                        {
                            v.Initialize(new List<UICostCenter>(), null, apiResponse.IsCustomCostCenterAllowed, apiResponse.IsCostCenterRequired, OnCostCenterSelected);
                        });

                        return false;
                    }
                    else
                    {
                        MobileLogger.Instance.LogInfo("MainScreenViewModel at GetCostCentersForB2BPaymentMode: No CostCenters need to select.");
                        // No cost centers came back and none can be added, so there is nothing to
                        // choose and the order may go ahead.
                        return true;
                    }
                }
                else
                {
                    //Cash választása
                    OnPaymentModeSelectedCommand?.Execute(AvailablePaymentModes.Single(z => z.PaymentMode == CommonMobileEnumValues.PaymentModeType.Cash));
                    // The switch to cash above uses Single, which throws unless
                    // AvailablePaymentModes holds exactly one Cash item; that throw is handled by
                    // the catch below.
                    return false;
                }
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(MainScreenViewModel)} at {nameof(GetCostCentersForB2BPaymentMode)}: Could not get costcenters for b2b payment mode, exception occured.", "PaymentSelectorViewModelErrorOnGetCostCenters");
                return false;
            }
            finally
            {
                // Because the lock is released in finally, every return path above releases it,
                // including the early non-B2B return.
                UnlockUserInterfaceAsync();
            }
        }

        private async Task Logout()
        {
            try
            {
                // Logout runs only when the user confirms the yes/no dialog, whose title,
                // description and button texts are translations; cancelling just logs.
                if (await DialogHelper.DisplayYesNoDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_Menu_LogoutQuestionTitle"),
                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_Menu_LogoutQuestionDescription"),
                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_Menu_LogoutQuestionLogout"),
                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_Menu_LogoutQuestionCancel")))
                {
                    MobileLogger.Instance.LogInfo($"User decided to log out");
                    await ApplicationLogic.WipeDataAndRestartApp();
                }
                else
                {
                    MobileLogger.Instance.LogInfo($"User cancelled log out");
                }
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, "Could not log out, exception occured", "BirdieV2_Menu_LogoutError");
            }
        }

        /// <summary>
        /// Sends an analytics event, waits one second, then shows the rating dialog for the given
        /// ride through CustomerRateLogic.
        /// </summary>
        public async Task DisplayRatingDialog(long rideId)
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(DisplayRatingDialog)}: Displaying rater dialog for ride: {rideId}.");

                PelraNex.Mobile.Common.Managers.FirebaseAnalytics.SendEvent("display_rating");
                // The delay comes after the analytics event, so the event is sent even if showing
                // the dialog later fails.
                await Task.Delay(1000);
                await CustomerRateLogic.DisplayRatingDialog(rideId);
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, "MainScreenViewModel at DisplayRatingDialog: Could not Display rating dialog", "OrderProcessTrackerViewModelErrorDisplayRatingPopup");
            }
        }

        /// <summary>
        /// Reloads in order: the from address for the current map centre, payment modes, abilities
        /// and favourite places from the local database, then previous rides from the server. Each
        /// step waits for the one before it; if one throws, the later ones are skipped, the error
        /// is logged, and the lock is still released in finally.
        /// </summary>
        private async Task OnSettingsPageExited()
        {
            try
            {
                await LockUserInterfaceAsync();

                //Anyagok frissítése
                await ReverseGeocodeAddressAndSetAsFromAddressAsync(MapCenterPosition);
                await RefreshPaymentModes();
                await SetAvailableAbilitiesFromLocalDatabaseAsync();
                await SetAvailableFavouritePlacesFromLocalDatabaseAsync();
                await GetPreviousRidesFromServerAsync();
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, $"Could not handle settings page exit, exception occured");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }

        private void PresentHamburgerMenu()
        {
            try
            {
                // Log sending is switched on whenever the menu opens; nothing in this method
                // switches it off again.
                LogSenderTask.IsLogSendingEnabled = true;
                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(PresentHamburgerMenu)}: Presenting hamburger menu");

                // GPS correction is stopped before the present message is sent.
                StopGpsCorrection();
                // The string key has to match the one its subscribers listen for;
                // PRESENT_HAMBURGERMENU and UNPRESENT_HAMBURGERMENU are the paired messages.
                MessagingCenter.Instance.Send(this, "PRESENT_HAMBURGERMENU");
            }
            catch(Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"MainScreenViewModel at {nameof(PresentHamburgerMenu)}: Could not present hamburger menu, exception occured", "MainScreenViewModelErrorOnPresentHamburgerMenu");
            }
        }

        /// <summary>
        /// Only sends the hide message; it does not restart GPS correction or change log sending.
        /// </summary>
        private void UnpresentHamburgerMenu()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(PresentHamburgerMenu)}: Hiding hamburger menu");
                MessagingCenter.Instance.Send(this, "UNPRESENT_HAMBURGERMENU");
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"MainScreenViewModel at {nameof(PresentHamburgerMenu)}: Could not present hamburger menu, exception occured", "MainScreenViewModelErrorOnUnpresentHamburgerMenu");
            }
        }

        /// <summary>
        /// Uses the same lock, push and unlock pattern; the previous rides page gets no callback,
        /// so nothing on the main screen is reloaded when it closes.
        /// </summary>
        private async void OpenPreviousRidesListModal()
        {
            try
            {
                await LockUserInterfaceAsync();
                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OpenPreviousRidesListModal)}: Opening {nameof(PreviousRidesListViewModel)} in modal dialog");

                await Navigation.PushModalAsync<PreviousRidesListViewModel>((v, s) =>
                    {
                        v.Initalize();
                    });
            }
            catch(Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(MainScreenViewModel)} at {nameof(OpenPreviousRidesListModal)}: Could not open {nameof(PreviousRidesListViewModel)}, exception occured.", "MainScreenViewModelMasterErrorOpenPreviousRides");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Same pattern as the other modals; the promotions page gets no callback.
        /// </summary>
        private async void OpenPromotionsModal()
        {
            try
            {
                await LockUserInterfaceAsync();
                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OpenPromotionsModal)}: Opening {nameof(PromotionsViewModel)} in modal dialog");

                await Navigation.PushModalAsync<PromotionsViewModel>((v, s) =>
                {
                    v.Initalize();
                });
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(MainScreenViewModel)} at {nameof(OpenPromotionsModal)}: Could not open {nameof(PromotionsViewModel)}, exception occured.", "MainScreenMasterErrorOnOpenPromotions");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// OnFavouritePlaceManagerExited is handed to the manager, so the main screen can react
        /// after favourites have been edited.
        /// </summary>
        private async void OpenFavouritePlaceManagerModal()
        {
            try
            {
                await LockUserInterfaceAsync();
                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OpenFavouritePlaceManagerModal)}: Opening {nameof(FavouriteAddressManagerViewModel)} in modal dialog");

                await Navigation.PushModalAsync<FavouriteAddressManagerViewModel>((v, s) =>
                {
                    v.Initalize(OnFavouritePlaceManagerExited);
                });
            }
            catch(Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(MainScreenViewModel)} at {nameof(OpenFavouritePlaceManagerModal)}: Could not open {nameof(FavouriteAddressManagerViewModel)}, exception occured.", "MainScreenMasterErrorOnOpenFavouritePlaceManager");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Same pattern as the other modals; the help page gets no callback.
        /// </summary>
        private async void OpenHelpModal()
        {
            try
            {
                await LockUserInterfaceAsync();
                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OpenHelpModal)}: Opening {nameof(HelpViewModel)} in modal dialog");

                await Navigation.PushModalAsync<HelpViewModel>((v, s) =>
                {
                    v.Initalize();
                });
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(MainScreenViewModel)} at {nameof(OpenHelpModal)}: Could not open {nameof(HelpViewModel)}, exception occured.", "MainScreenMasterErrorOnOpenFavouritePlaceManager");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Instead of pushing a modal page, this opens JobOffersURL from the preference cache in
        /// the system browser through the MAUI Browser API.
        /// </summary>
        private async Task OpenAboutUsModal()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OpenAboutUsModal)}: Opening about us (jobs url) in browser. URL: '{_passengerAppPreferenceCache.JobOffersURL}'");
                await Microsoft.Maui.ApplicationModel.Browser.OpenAsync(_passengerAppPreferenceCache.JobOffersURL);
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(MainScreenViewModel)} at {nameof(OpenAboutUsModal)}: Could not open {nameof(OpenAboutUsModal)}, exception occured.", "MainScreenMasterErrorOnOpenFavouritePlaceManager");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Same pattern as the other modals; the pending payments page gets no callback, so payment
        /// modes are not reloaded when it closes.
        /// </summary>
        private async void OpenPendingPaymentsModal()
        {
            try
            {
                await LockUserInterfaceAsync();
                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OpenPendingPaymentsModal)}: Opening {nameof(PendingPaymentsViewModel)} in modal dialog");

                await Navigation.PushModalAsync<PendingPaymentsViewModel>((v, s) =>
                {
                    v.Initalize();
                });
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(MainScreenViewModel)} at {nameof(OpenPendingPaymentsModal)}: Could not open {nameof(PendingPaymentsViewModel)}, exception occured.", "MainScreenMasterErrorOnOpenPendingPayments");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }
    }
}
