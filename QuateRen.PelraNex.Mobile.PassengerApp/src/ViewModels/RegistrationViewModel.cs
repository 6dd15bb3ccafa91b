/*
 * Drives the passenger registration wizard as a sequence of RegistrationViewUIMode screens. The
 * path runs from the logo screen to phone entry, SMS code, names, e-mail with terms acceptance,
 * and then a promotion code or bank card step before the main screen opens. View commands call
 * private handlers. Each handler locks the UI, validates with FormValidatorHelper, calls
 * CustomerAPIService, passes the response to APIResponseHandler and then advances through
 * ChangeUIModeAsync, which saves a checkpoint to the preference cache so InitalizeAsync can resume
 * later. When the SMS step reports an existing customer, a "not me" dialog loop and a background
 * login-state poller run side by side. They coordinate through three lock-guarded flags.
 */
using Microsoft.Maui.Dispatching;

using QuateRen.PelraNex.Mobile.Common.Cache;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Logic;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerData;
using QuateRen.PelraNex.ServiceData.DTOs.TermsAndConditions;

using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels.Registration;
using QuateRen.PelraNex.Mobile.PassengerApp.Constans;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    public class RegistrationViewModel : ViewModel
    {

        /// <summary>
        /// Each command field starts null and is filled by the ??= in its property getter on first
        /// access. After that the property returns the same Command instance, which the phone and
        /// SMS code setters depend on when they call ChangeCanExecute on it.
        /// </summary>
        private Command? _switchLanguageCommand;
        private Command? _collapsedPhoneNumberTappedCommand;
        private Command? _switchBackToCollapsedWithLogoUIModeCommand;
        private Command? _sendSMSConfirmerCodeCommand;
        private Command? _switchBackToExpandedPhoneNumberEnterCommand;
        private Command? _checkSMSCofirmerCodeCommand;
        private Command? _resendSMSCodeCommand;
        private Command? _checkNameValidityCommand;
        private Command? _switchBackToNameEnterCommand;
        private Command? _continueWithEmailAddressCommand;
        private Command? _continueWithoutCardRegisterCommand;
        private Command? _activatePromotionCodeCommand;
        private Command? _registerBankCardCommand;
        /// <summary>
        /// Written only when terms are loaded for the EmailAddressEnter mode, either by
        /// ChangeUIModeAsync or by LoadDataFromCheckPointAsync.
        /// CanContinueWithEmailAddressAndAgreements reads it first, so that property stays false
        /// until a terms load has succeeded.
        /// </summary>
        private bool _isTermsAndConditionsLoadedSuccessfull;
        private Command? _openPrivacyPolicyCommand;
        private Command? _openGeneralTermsOfServiceCommand;
        private Command? _openNextTermsAndConditionsCommand;
        private Command? _tryEnterSuperAdminModeCommand;


        /// <summary>
        /// Filled lazily by OpenSimplePayDocumentCommand, which wraps the method group
        /// OpenSimplePayPaymentDocument directly instead of a lambda.
        /// </summary>
        private Command? _openSimplePayDocumentCommand;



        /// <summary>
        /// Backs the SwitchLanguageCommand
        /// </summary>
        public Command SwitchLanguageCommand => _switchLanguageCommand ??= new Command(() => 
        {
            // The language rotation lives entirely in the translation manager; this view model
            // keeps no language state of its own.
            TranslationManager
                .InstanceInIOCContainer
                .SetNextLanguage();
        });

        /// <summary>
        /// Backs up the CollapsedPhoneNumberTappedCommand
        /// </summary>
        public Command CollapsedPhoneNumberTappedCommand => _collapsedPhoneNumberTappedCommand ??= new Command(() =>
        {
            // Moves from the logo screen to phone entry. The returned task is not awaited, so any
            // failure is handled inside ChangeUIModeAsync's own catch block.
            ChangeUIModeAsync(PassengerAppEnumValues.RegistrationViewUIMode.ExpandedPhoneNumberEnter);
        });

        /// <summary>
        /// Backs up the SwitchBackToCollapsedWithLogoUIModeCommand
        /// </summary>
        public Command SwitchBackToCollapsedWithLogoUIModeCommand => _switchBackToCollapsedWithLogoUIModeCommand ??= new Command(() =>
        {
            // Returns to the logo screen. OnViewAppearing's timer can later move the user forward
            // again only if it has not fired yet.
            ChangeUIModeAsync(PassengerAppEnumValues.RegistrationViewUIMode.CollapsedWithLogo);
        });

        /// <summary>
        /// Backs up the SendSMSConfirmerCodeCommand
        /// </summary>
        public Command SendSMSConfirmerCodeCommand => _sendSMSConfirmerCodeCommand ??= new Command(() =>
        {
            // RequestSMSConfirmer is async void, so the command returns as soon as that method
            // reaches its first await.
            RequestSMSConfirmer();
        },
        () =>
        {
            // CanExecute mirrors CanSendSMSConfirmerCode. The PhoneNumberArea and PhoneNumberEnd
            // setters call ChangeCanExecute so the button state follows the phone fields as the
            // user types.
            return CanSendSMSConfirmerCode;
        });

        /// <summary>
        /// Backs up the SwitchBackToExpandedPhoneNumberEnterCommand
        /// </summary>
        public Command SwitchBackToExpandedPhoneNumberEnterCommand => _switchBackToExpandedPhoneNumberEnterCommand ??= new Command(() =>
        {
            // ChangeUIModeAsync has no await on the path to ExpandedPhoneNumberEnter. The mode
            // switch, the resender stop and the checkpoint save therefore finish synchronously
            // before the typed code is cleared on the next line.
            ChangeUIModeAsync(PassengerAppEnumValues.RegistrationViewUIMode.ExpandedPhoneNumberEnter);
            // Clearing the code also disables CheckSMSConfirmerCodeCommand through the
            // SMSConfirmerCode setter.
            SMSConfirmerCode = null;
        });

        /// <summary>
        /// Backs up the CheckSMSConfirmerCodeCommand
        /// </summary>
        public Command CheckSMSConfirmerCodeCommand => _checkSMSCofirmerCodeCommand ??= new Command(() =>
        {
            // Server-side check of the typed code. Its success path either moves a new user to
            // name entry or starts the existing-customer flow.
            ValidateSMSConfirmerCode();
        },
        () =>
        {
            // Re-evaluated whenever SMSConfirmerCode changes, because its setter calls
            // ChangeCanExecute on this command.
            return CanCheckSMSConfirmerCode;
        });

        /// <summary>
        /// Backs up the ResendSMSCodeCommand
        /// </summary>
        public Command ResendSMSCodeCommand => _resendSMSCodeCommand ??= new Command(() =>
        {
            // ResendSMSCodeAsync does nothing while SmsResender is null, which is the case outside
            // the SMS code mode. So the always-true CanExecute causes no request on other screens.
            ResendSMSCodeAsync();
        },
        () =>
        {
            return true;
        });

        /// <summary>
        /// Backs up the CheckNameValidityCommand
        /// </summary>
        public Command CheckNameValidityCommand => _checkNameValidityCommand ??= new Command(() =>
        {
            // Validates trimmed copies of the names and, on success, stores them in the preference
            // cache and moves on to the e-mail step.
            CheckNamesAreValid();
        },
        () =>
        {
            return true;
        });

        /// <summary>
        /// Backs up the SwitchBackToNameEnterCommand
        /// </summary>
        public Command SwitchBackToNameEnterCommand => _switchBackToNameEnterCommand ??= new Command(() =>
        {
            // Going back to name entry keeps the e-mail and consent values, since
            // ChangeUIModeAsync does not reset them.
            ChangeUIModeAsync(PassengerAppEnumValues.RegistrationViewUIMode.NameEnter);
        },
        () => { return true; });

        /// <summary>
        /// Backs up the ContinueWithEmailAddressCommand
        /// </summary>
        public Command ContinueWithEmailAddressCommand => _continueWithEmailAddressCommand ??= new Command(() =>
        {
            // Finishes the server-side registration after the e-mail and consent checks in
            // RegisterUser pass.
            RegisterUser();
        },
        () => { return true; });

        /// <summary>
        /// Backs up the ContinueWithoutCardRegisterCommand...
        /// </summary>
        public Command ContinueWithoutCardRegisterCommand => _continueWithoutCardRegisterCommand ??= new Command(() =>
        {
            // Asks for confirmation first; only a Yes answer leaves the wizard.
            ContinueWithoutCardRegistration();
        });

        /// <summary>
        /// Backs up the ActivatePromotionCodeCommand
        /// </summary>
        public Command ActivatePromotionCodeCommand => _activatePromotionCodeCommand ??= new Command(() =>
        {
            // Sends PromotionCode to the server; the result is reflected in PromotionCodeReedemed
            // or a cleared code.
            ActivatePromotionCode();
        });

        /// <summary>
        /// Backs up the RegisterBankCardCommand...
        /// </summary>
        public Command RegisterBankCardCommand => _registerBankCardCommand ??= new Command(() =>
        {
            // Fetches the card registration form from the server and opens it in a modal page.
            RegisterBankCard();
        });

        /// <summary>
        /// Backs up the command associated with privacy policy
        /// </summary>
        public Command OpenPrivacyPolicyCommand => _openPrivacyPolicyCommand ??= new Command(() =>
        {
            // The privacy policy address is read from the preference cache at the moment the
            // command runs.
            OpenPrivacyPolicy();
        });

        /// <summary>
        /// Backs up the command associated with open general terms
        /// </summary>
        public Command OpenGeneralTermsOfServiceCommand => _openGeneralTermsOfServiceCommand ??= new Command(() =>
        {
            // Passes null when no active terms have been loaded. OpenTermsAndConditionsAsync hands
            // the value straight to Browser.OpenAsync inside its try block.
            OpenTermsAndConditionsAsync(this.ActiveTermsAndConditions?.ContentUrl);
        });

        /// <summary>
        /// Backs up the command associated with open next terms and conditions
        /// </summary>
        public Command OpenNextTermsAndConditionsCommand => _openNextTermsAndConditionsCommand ??= new Command(() =>
        {
            // Uses the next published terms, which exist only when the server returned a
            // PublishedNext entry.
            OpenTermsAndConditionsAsync(NextTermsAndConditions?.ContentUrl);
        });

        /// <summary>
        /// Backs up the command associated with try super admin mode
        /// </summary>
        public Command TryEnterSuperAdminModeCommand => _tryEnterSuperAdminModeCommand ??=
            new Command(() =>
            {
                // The callback passed here wipes local data and restarts the app. Whether and when
                // it runs is decided inside DeviceAdministratorLogic.
                DeviceAdministratorLogic
                    .TryShowSuperAdminScreen(null, () =>
                    {
                        ApplicationLogic.WipeDataAndRestartApp();
                    });
                },
            () =>
            {
                return true;
            });

        /// <summary>
        /// Backs up the command associated with opening the SimplePay general terms document
        /// </summary>
        public Command OpenSimplePayDocumentCommand => _openSimplePayDocumentCommand ??= new Command(OpenSimplePayPaymentDocument);


        #region Interaction specific variables

        /// <summary>
        /// Backs the not me dialog identifier
        /// </summary>
        private Guid _notMeDialogIdentifier = Guid.NewGuid();

        /// <summary>
        /// Backs up the can answer not me field
        /// </summary>
        private readonly object _canAnswerNotMeLock;

        /// <summary>
        /// Backs up the is waiting for not me result lock field
        /// </summary>
        private readonly object _isWaitingForNotMeResultLock;

        /// <summary>
        /// Backs up the is waiting for not me result field
        /// </summary>
        private bool _isWaitingForNotMeResult;

        /// <summary>
        /// Backs up the is not me chosen lock field
        /// </summary>
        private readonly object _isNotMeChosenLock;

        /// <summary>
        /// Backs up the is not me chosen field
        /// </summary>
        private bool _isNotMeChosen;

        /// <summary>
        /// Instanciates a new registration view model
        /// </summary>
        public RegistrationViewModel()
            : base()
        {
            // Dependencies come from the IOC resolver, not from constructor parameters, so the
            // container must be set up before this view model is created.
            _passengerAppPreferenceCache = QuateRen.PelraNex.Mobile.Common.IOC.Resolver.Resolve<PassengerAppPreferenceCache>();
            _customerAPIService = QuateRen.PelraNex.Mobile.Common.IOC.Resolver.Resolve<CustomerAPIService>();
            _deviceManager = QuateRen.PelraNex.Mobile.Common.IOC.Resolver.Resolve<DeviceManager>();
            _runtimeCache = QuateRen.PelraNex.Mobile.Common.IOC.Resolver.Resolve<RuntimeCache>();

            // One lock object per flag. CanAnswerNotMe, IsWaitingForNotMeResult and IsNotMeChosen
            // are read and written by both the dialog loop and the concurrently running poll loop.
            _canAnswerNotMeLock = new object();
            _isWaitingForNotMeResultLock = new object();
            _isNotMeChosenLock = new object();

            // The wizard starts on the logo screen. SwitchToPhoneNumberEnterAutomatically checks
            // for exactly this mode before advancing.
            UIMode = PassengerAppEnumValues.RegistrationViewUIMode.CollapsedWithLogo;
        }

        /// <summary>
        /// Called when the registration view is appearing
        /// </summary>
        public override void OnViewAppearing()
        {
            // The base class runs its own appearing logic before the timer and consent defaults
            // are set.
            base.OnViewAppearing();

            // GetForCurrentThread returns null when the calling thread has no dispatcher. In that
            // case no automatic advance is scheduled and the user must tap to continue.
            var dispatcher = Dispatcher.GetForCurrentThread();
            if (dispatcher != null)
            {
                // The timer fires after 10 seconds. Because the callback returns false, it runs
                // once and does not repeat. It is started anew each time the view appears.
                dispatcher.StartTimer(TimeSpan.FromSeconds(10), () =>
                {
                    SwitchToPhoneNumberEnterAutomatically();
                    return false;
                });
            }

            // Privacy policy and profile creation consent are reset to true on every appearance.
            // General terms and next terms acceptance are not preset and must be ticked by the
            // user.
            UserAcceptingPrivacyPolicy = true;
            UserAllowingProfileCreation = true;
        }

        /// <summary>
        /// Switches to the phone number enter registration view automatically if not user input received. This
        /// can be useful when the app get's reinstalled
        /// </summary>
        private void SwitchToPhoneNumberEnterAutomatically()
        {
            try
            {
                // Only the logo screen is skipped. If the user has already tapped into phone entry
                // or restored a later checkpoint, the timer does nothing.
                if (UIMode == PassengerAppEnumValues.RegistrationViewUIMode.CollapsedWithLogo)
                {
                    MobileLogger
                        .Instance
                        .LogInfo("RegistrationViewModel at SwitchToPhoneNumberEnterAutomatically: Switching to phone number enter UI mode automatically.");
                    // Not awaited; the phone-entry switch has no await inside ChangeUIModeAsync,
                    // so it completes before this method returns.
                    this.ChangeUIModeAsync(PassengerAppEnumValues.RegistrationViewUIMode.ExpandedPhoneNumberEnter);
                }
            }
            catch (Exception ex)
            {
                MobileLogger
                    .Instance
                    .LogException(ex, "RegistrationViewModel at SwitchToPhoneNumberEnterAutomatically: Could not jump over the first registration UI mode, exception ooccured");
                // The exception is logged and then rethrown into the dispatcher timer callback.
                throw;
            }
        }

        /// <summary>
        /// Initializes without registration checkpoint
        /// </summary>
        /// <returns>The awaitable task</returns>
        public async Task InitializeWithoutRegistrationCheckpointAsync()
        {
            // Used when the wizard is restarted after a data wipe (see RegisterUser), so any
            // stored checkpoint is ignored.
            await InitalizeAsync(false);
        }

        /// <summary>
        /// Initializes the registration view model
        /// </summary>
        /// <param name="loadRegistrationCheckPoint">
        /// Indicates whether the last registration checkpoint had to be loaded
        /// </param>
        /// <returns>The awaitable task</returns>
        public async Task InitalizeAsync(bool loadRegistrationCheckPoint)
        {
            try
            {
                MobileLogger
                    .Instance
                    .LogError("RegistrationViewModel at InitalizeAsync: Initalizing registrationViewModel");

                // The UI stays locked during checkpoint restore and country loading. The finally
                // block unlocks it even if parsing or restoring throws.
                await LockUserInterfaceAsync();

                if (loadRegistrationCheckPoint)
                {
                    // The checkpoint was written by SaveRegistrationCheckPoint on the last
                    // successful mode change, or by the existing-customer path in
                    // ValidateSMSConfirmerCode.
                    RegistrationCheckPoint? checkPoint = _passengerAppPreferenceCache.RegistrationCheckPoint;

                    if (checkPoint == null)
                    {
                        MobileLogger
                            .Instance
                            .LogError($"RegistrationViewModel at InitalizeAsync: The RegistrationCheckpoint was null on loading registration checkpoint");
                    }
                    else
                    {
                        MobileLogger
                            .Instance
                            .LogInfo($"RegistrationViewModel at InitalizeAsync: Loaded registration checkpoint data was: {checkPoint.ToDebugString()}");

                        // Restores PhoneNumberArea among other fields; the country selection below
                        // depends on that restored area.
                        await LoadDataFromCheckPointAsync(checkPoint);
                    }
                }

                // Countries are ordered by their area parsed as an integer, so areas 7, 36 and 420
                // come out as 7, 36, 420 rather than the string order 36, 420, 7. A non-numeric
                // area makes int.Parse throw, which propagates after the finally block unlocks.
                this.AvailablePhoneCountries= _passengerAppPreferenceCache
                    .RegistrationAvailablePhoneCountries == null
                    ? null
                    : new System.Collections.ObjectModel.ObservableCollection<PhoneCountry>(_passengerAppPreferenceCache.RegistrationAvailablePhoneCountries.OrderBy(x => int.Parse(x.PhoneNumberArea)));

                if (AvailablePhoneCountries != null)
                {

                    // Selection priority: a country matching the restored area first, then the
                    // entry with country code hu compared case-insensitively, then the first item,
                    // which is the lowest numeric area.
                    if (AvailablePhoneCountries?.Count > 0)
                    {

                        //Keep the country of an already restored area code, otherwise set Hungary as default country
                        if (!string.IsNullOrWhiteSpace(PhoneNumberArea) && AvailablePhoneCountries.Any(z => z.PhoneNumberArea == PhoneNumberArea))
                        {
                            // Example: if the checkpoint restored area "36" and a country carries
                            // "36", that country is reselected, so a resumed wizard keeps the
                            // user's earlier choice.
                            SelectedPhoneCountry = AvailablePhoneCountries.First(z => z.PhoneNumberArea == PhoneNumberArea);
                        }
                        else if (AvailablePhoneCountries.Any(z => z.CountryCode?.ToLower() == "hu"))
                        {
                            // Setting SelectedPhoneCountry also writes its area into
                            // PhoneNumberArea through the setter, which refreshes the
                            // phone-derived properties and the send command.
                            SelectedPhoneCountry = AvailablePhoneCountries.FirstOrDefault(z => z.CountryCode?.ToLower() == "hu");
                        }
                        else
                        {
                            // Reached only when no restored area matches and no hu entry exists.
                            // The list is non-empty here because of the Count check above.
                            SelectedPhoneCountry = AvailablePhoneCountries.First();
                        }
                    }
                }


            }
            finally
            {
                // Not awaited; the unlock is started on every exit path, including exceptions from
                // the try block.
                UnlockUserInterfaceAsync();
            }
        }



        /// <summary>
        /// Loads the terms and conditions from the server asyncronously
        /// </summary>
        /// <returns>True if the operation was sucecssful, otherwise false</returns>
        private async Task<bool> LoadTermsAndConditionsAsync()
        {
            try
            {
                // May yield null. The request then carries null latitude and longitude, and the
                // server gets no position hint.
                Location? location = await QuateRen.PelraNex.Mobile.Common.IOC.Resolver.Resolve<LocationManager>().GetLastKnownLocation();

                // Communication with the server
                GetTermAndConditionForRegistrationAPIResponse apiResponse = await _customerAPIService.GetTermAndConditionsForRegistrationAsync(serviceAreaId: null, latitude: location?.Latitude, longitude: location?.Longitude);
                // The handler's return value is ignored here; Success on the response decides the
                // outcome instead.
                APIResponseHandler.HandleApiResponseWithoutUserDialog(apiResponse);

                if (apiResponse.Success)
                {
                    // Even on success either value can be null. Callers treat the case where both
                    // are null as a failure.
                    this.ActiveTermsAndConditions = apiResponse?.Active;
                    this.NextTermsAndConditions = apiResponse?.PublishedNext;
                    return true;
                }

                // A non-success response leaves the previously loaded terms in place; only the
                // exception path clears them.
                return false;
            }
            catch (Exception ex)
            {
                MobileLogger
                    .Instance
                    .LogException(ex, "RegistrationViewModel at LoadTermsAndConditionsAsync: Could not get terms and conditions, exception occured.");
                // On an exception both terms are cleared so the e-mail screen cannot show terms
                // from an earlier load.
                this.ActiveTermsAndConditions = null;
                this.NextTermsAndConditions = null;
                return false;
            }
        }

        /// <summary>
        /// Gets the the location asyncronously
        /// </summary>
        /// <returns>The awaitable task</returns>
        private async Task<Location?> GetLocationAsync()
        {
            // Prefers the location manager's last known location and falls back to its last stored
            // position. Either way the coordinates are copied into a new Location, so the result
            // is null only when an exception occurs.
            try
            {

                LocationManager locationManager = QuateRen.PelraNex.Mobile.Common.IOC.Resolver.Resolve<LocationManager>();
                Location? returnValue = new Location();

                Location? lastKnownLocation = await locationManager.GetLastKnownLocation();
                if (lastKnownLocation == null)
                {
                    var fallbackLocation = locationManager.GetLastStoredPosition();
                    returnValue.Latitude = fallbackLocation.Latitude;
                    returnValue.Longitude = fallbackLocation.Longitude;
                }
                else 
                {
                    returnValue.Latitude = lastKnownLocation.Latitude;
                    returnValue.Longitude = lastKnownLocation.Longitude;
                }

               
                return returnValue;
            }
            catch (Exception ex)
            {
                MobileLogger
                    .Instance
                    .LogException(ex, "RegistrationViewModel at GetLocationAsync: Could not get location, exception occured.");
                return null;
            }
        }

        /// <summary>
        /// Save the registration checkpoint
        /// </summary>
        /// <param name="erase">
        /// Indicates whether the checkpoint saving had to delete the existing file
        /// </param>
        private void SaveRegistrationCheckPoint(bool erase = false)
        {
            // The checkpoint is replaced as a whole. Any value not listed here is lost on each
            // save.
            // When erase is true the stored checkpoint becomes null. Code that later reads
            // RegistrationCheckPoint, such as the phone number lookups, would then fail.
            _passengerAppPreferenceCache.RegistrationCheckPoint = erase
                ? null
                : new RegistrationCheckPoint()
                {
                    LastUIMode = UIMode,
                    FirstName = FirstName,
                    LastName = LastName,
                    EmailAddress = EmailAddress,
                    NewsLetterAllowed = NewsLetterAllowed,
                    PhoneNumberArea = PhoneNumberArea,
                    PhoneNumberEnd = PhoneNumberEnd,
                    AlreadyExistingCustomerMaskedEmailAddress = _alreadyExistingCustomerMaskedEmailAddress,
                };

            // After an erase the checkpoint is null, so the null-conditional call logs an empty
            // value instead of throwing.
            MobileLogger
                .Instance
                .LogInfo($"{nameof(RegistrationViewModel)} at {nameof(SaveRegistrationCheckPoint)}: Saved registration checkpoint with data: {_passengerAppPreferenceCache.RegistrationCheckPoint?.ToDebugString() }");
        }

        /// <summary>
        /// Load the data from the registration check point, based on the specified
        /// parameter
        /// </summary>
        /// <param name="point">The point to load the data from</param>
        private async Task LoadDataFromCheckPointAsync(RegistrationCheckPoint point)
        {
            // A null checkpoint restores nothing and leaves the wizard on its current screen.
            if (point != null)
            {
                // Terms are not part of the checkpoint, so resuming on the e-mail step must load
                // them first.
                if (point.LastUIMode == PassengerAppEnumValues.RegistrationViewUIMode.EmailAddressEnter)
                {
                    this._isTermsAndConditionsLoadedSuccessfull = await LoadTermsAndConditionsAsync();

                    // The load fails when the call fails or when both active and next terms come
                    // back null.
                    if (!_isTermsAndConditionsLoadedSuccessfull || (ActiveTermsAndConditions == null && NextTermsAndConditions == null))
                    {
                        await DialogHelper
                            .DisplayAlertDialog(
                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("CustomerGeneralCommunicationErrorTitle"),
                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("CustomerGeneralCommunicationErrorBody"),
                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"));
                        // Returning here skips restoring every field, including the mode, so the
                        // wizard stays on the logo screen after the error dialog.
                        return;
                    }
                }
                                    
                // Restored through the property setters, so the view and the dependent flags such
                // as AreNamesFilled and CanSendSMSConfirmerCode update.
                this.FirstName = point.FirstName;
                this.LastName = point.LastName;
                this.EmailAddress = point.EmailAddress;
                this.NewsLetterAllowed = point.NewsLetterAllowed;
                this.PhoneNumberArea = point.PhoneNumberArea;
                this.PhoneNumberEnd = point.PhoneNumberEnd;
                this._alreadyExistingCustomerMaskedEmailAddress = point.AlreadyExistingCustomerMaskedEmailAddress;
                // For EmailAddressEnter this loads the terms a second time, because
                // ChangeUIModeAsync always loads them for that mode. A successful switch also
                // saves the checkpoint again.
                await ChangeUIModeAsync(point.LastUIMode);

                // A stored masked e-mail means the SMS step found an existing customer and the
                // not-me choice was still open when the app stopped.
                if (string.IsNullOrWhiteSpace(point.AlreadyExistingCustomerMaskedEmailAddress) == false)
                {
                    // -- Non awaitable
                    StartLoginStatePollAndDisplayNotMeDialog(point.AlreadyExistingCustomerMaskedEmailAddress);
                }
            }
        }

        /// <summary>
        /// Changes the UI mode asyncronously
        /// </summary>
        /// <param name="uiModeToSet">The ui mode to set</param>
        /// <returns>The awaitable task</returns>
        private async Task ChangeUIModeAsync(PassengerAppEnumValues.RegistrationViewUIMode uiModeToSet)
        {
            try
            {
                // Switching to the current mode is a no-op. No focus message is sent and no
                // checkpoint is saved.
                if (UIMode == uiModeToSet)
                {
                    return;
                }

                // Leaving the SMS code screen stops the resend countdown and drops the resender,
                // so ResendSMSCodeAsync becomes a no-op until the SMS screen is entered again.
                if (UIMode == PassengerAppEnumValues.RegistrationViewUIMode.SMSConfirmCodeEnter)
                {
                    SmsResender?.StopCountDown();
                    this.SmsResender = null;
                }

                switch (uiModeToSet)
                {
                    case PassengerAppEnumValues.RegistrationViewUIMode.EmailAddressEnter:
                        // The e-mail step cannot open without terms. The result also feeds
                        // CanContinueWithEmailAddressAndAgreements.
                        this._isTermsAndConditionsLoadedSuccessfull = await LoadTermsAndConditionsAsync();

                        if (!_isTermsAndConditionsLoadedSuccessfull || (ActiveTermsAndConditions == null && NextTermsAndConditions == null))
                        {
                            await DialogHelper
                                .DisplayAlertDialog(
                                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("CustomerGeneralCommunicationErrorTitle"),
                                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("CustomerGeneralCommunicationErrorBody"),
                                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"));
                            // On failure UIMode is left unchanged and no checkpoint is saved, so
                            // the user stays on the name screen and can try again.
                            return;
                        }

                        // The view listens for this message key and moves keyboard focus. The enum
                        // value tells it which entry to focus.
                        MessagingCenter
                        .Send(this, "RegistrationViewFocusChangeRequest", PassengerAppEnumValues.RegistrationViewFocusChangeRequestType.EmailEntry);
                        break;
                    case PassengerAppEnumValues.RegistrationViewUIMode.SMSConfirmCodeEnter:
                        // Each entry into the SMS screen starts from an empty code and a fresh
                        // resender whose countdown begins immediately.
                        this.SMSConfirmerCode = null;
                        SmsResender = new ConfirmSmsResenderViewModel();
                        SmsResender.StartCountDown();

                        MessagingCenter
                            .Send(this, "RegistrationViewFocusChangeRequest", PassengerAppEnumValues.RegistrationViewFocusChangeRequestType.RegistrationCodeEntry);
                        break;
                    // Name entry focuses the first-name field.
                    case PassengerAppEnumValues.RegistrationViewUIMode.NameEnter:
                        MessagingCenter
                        .Send(this, "RegistrationViewFocusChangeRequest", PassengerAppEnumValues.RegistrationViewFocusChangeRequestType.FirstNameEntry);
                        break;
                    // Phone entry focuses the phone number field.
                    case PassengerAppEnumValues.RegistrationViewUIMode.ExpandedPhoneNumberEnter:
                        MessagingCenter
                        .Send(this, "RegistrationViewFocusChangeRequest", PassengerAppEnumValues.RegistrationViewFocusChangeRequestType.PhoneNumberEntry);
                        break;
                    // Every other mode, such as CollapsedWithLogo, WaitingForProfileConfirmation
                    // or PromotionCodeEnter, removes focus from all entries.
                    default:
                        MessagingCenter
                            .Send(this, "RegistrationViewFocusChangeRequest", PassengerAppEnumValues.RegistrationViewFocusChangeRequestType.Unfocus);
                        break;
                }
               
                MobileLogger
                    .Instance
                    .LogInfo("RegistrationViewModel at ChangeUIModeAsync: UIMode is changing to: " + uiModeToSet);

                // UIMode is assigned only after the mode-specific work has succeeded, so a failed
                // terms load never shows the e-mail screen.
                UIMode = uiModeToSet;

                // Saved after UIMode is set, so LastUIMode in the checkpoint records the mode just
                // entered.
                SaveRegistrationCheckPoint();

            }
            catch (Exception ex)
            {
                // The exception is handed to the shared handler and not rethrown, so awaiting
                // callers continue as if the switch had completed.
                CommonRuntimeErrorHandler
                .HandleRuntimeException(ex, $"{nameof(RegistrationViewModel)} at {nameof(ChangeUIModeAsync)}: Could not change UI mode to: {uiModeToSet}, exception occured.", "RegistrationViewModelCouldNotNavigateToNextPage");
            }
        }

        /// <summary>
        /// Exit the registration wizard and redirect's user to the main screen
        /// </summary>
        private void ExitRegistrationWizardAndRedirectToMainScreen()
        {
            try
            {
                MobileLogger
                    .Instance
                    .LogInfo("RegistrationViewModel at ExitRegistrationWizardAndRedirectToMainScreen: Exiting form registration wizard with registration checkpoint clear, freshregistereduser store.");

                // Erasing the checkpoint means the next start does not resume the wizard. The
                // runtime cache entry keyed by the IsFreshRegisteredUser name tells later screens
                // that registration has just finished.
                SaveRegistrationCheckPoint(erase: true);
                this._runtimeCache.AddValueToCache(PassengerAppEnumValues.PassengerAppRuntimeCacheKeyValues.IsFreshRegisteredUser.ToString(), true);
                // The loaded flag, push notifications and rating task are set up before
                // navigation, so the main screen starts with them in place.
                ApplicationLifeCycleManager.IsAppLoaded = true;
                Resolver.Resolve<PassengerPushNotificationManager>().Initalize();
                Resolver.Resolve<Tasks.RatingSenderTask>().Initialize();

                // Records a successful registration with the analytics service before leaving the
                // wizard.
                FirebaseAnalytics.SendEvent("register_success");

                // PushToRoot makes the main screen the new root, so the user cannot navigate back
                // into the wizard.
                this.Navigation.PushToRoot<MainScreenViewModel>((viewmodel, view) =>
                {
                    // -- This will initialize the main screen application, from this
                    //    point user can use the app by full extent
                    viewmodel.InitializeWithGpsCorrection();
                });
            }
            catch (Exception ex)
            {
                MobileLogger
                    .Instance
                    .LogException(ex, "RegistrationViewModel at ExitRegistrationWizardAndRedirectToMainScreen: Could not close registration wizard, exception occured.");
            }
        }

       
        /// <summary>
        /// Requests an SMS confirmer on sms phone number at
        /// </summary>
        private async void RequestSMSConfirmer()
        {
            try
            {
                MobileLogger
                    .Instance
                    .LogInfo("RegistrationViewModel at RequestSMSConfirmer: Requesting SMS Confirmer to phone number: " + PhoneNumberUnformatted);

                // PhoneNumberUnformatted is the area, a space and the number end with spaces
                // removed. With area and end both empty it becomes an empty string, so this check
                // fails and the method returns before locking.
                if (!FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(PhoneNumberUnformatted, nameof(PhoneNumberUnformatted), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelPhoneNumber")))
                {
                    return;
                }

                // The finally block runs on every path, including the early return above, so the
                // unlock is also issued when no lock was taken.
                await LockUserInterfaceAsync();

                // Registers the device and phone number. The customer id returned here is what
                // ValidateSMSConfirmerCode sends with the code.
                CustomerRegistrationAPIResponse apiResponse =
                    await _customerAPIService.RegisterCustomer(_deviceManager.GetUniqueDeviceID(), _passengerAppPreferenceCache.FirstStartDate, PhoneNumberUnformatted, SelectedPhoneCountry?.CountryCode);

                if (await APIResponseHandler.HandleApiResponse(apiResponse))
                {
                    MobileLogger
                        .Instance
                        .LogInfo("RegistrationViewModel at RequestSMSConfirmer: Server responded the registration code was valid. Responded CustomerId: " + apiResponse.CustomerID);
                    // Stored before the mode change so the id survives even if switching to the
                    // SMS screen fails.
                    _passengerAppPreferenceCache.CustomerID = apiResponse.CustomerID;

                    // A non-success response leaves the user on phone entry; only success moves on
                    // to the SMS code screen.
                    await ChangeUIModeAsync(PassengerAppEnumValues.RegistrationViewUIMode.SMSConfirmCodeEnter);
                    return;
                }
            
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"RegistrationViewModel at RequestSMSConfirmer: Could not Request SMS Confirmer, exception occured.", "ErrorMessageOnRequestSMSConfirmer");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Validates the sms confirmer code on server
        /// </summary>
        private async void ValidateSMSConfirmerCode()
        {
            try
            {
                MobileLogger
                   .Instance
                   .LogInfo($"{nameof(RegistrationViewModel)} at {nameof(ValidateSMSConfirmerCode)}: Checking validity of the SMS Confirmer code with phone number: {PhoneNumberUnformatted}");

                // Locked before validating the code, so the finally unlock matches on every path.
                await LockUserInterfaceAsync();

                // Validation failures return early; the finally block still unlocks the UI.
                if (!FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(SMSConfirmerCode, nameof(SMSConfirmerCode), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelValidationCode")))
                {
                    return;
                }

                if (!FormValidatorHelper.StringPropertyValidationWithRegexPattern(SMSConfirmerCode, nameof(SMSConfirmerCode),  TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelValidationCode"), @"\d+"))
                {
                    return;
                }
             
                // Uses the CustomerID stored by RequestSMSConfirmer, or the one replaced later by
                // a "not me" refusal.
                ValidateRegistrationCodeAPIResponse apiResponse = await this._customerAPIService.ValidateRegistrationCode(_passengerAppPreferenceCache.CustomerID, SMSConfirmerCode, _deviceManager.GetUniqueDeviceID());

                if (await APIResponseHandler.HandleApiResponse(apiResponse))
                {
                    // SUCCESS
                    MobileLogger
                        .Instance
                        .LogInfo($"{nameof(RegistrationViewModel)} at {nameof(ValidateSMSConfirmerCode)}: Server side validation of registration code was success. UserName: {apiResponse.UserName}. The current user was existing customer: {apiResponse.IsExistingCustomer}");
                    // Both the login-state polls and the not-me flow identify the customer by this
                    // user name.
                    _passengerAppPreferenceCache.UserName = apiResponse.UserName;
                    // The server reports whether this phone number already belongs to a customer.
                    // If so, registration stops and the confirm-or-refuse flow starts instead.
                    if (apiResponse.IsExistingCustomer)
                    {

                        MobileLogger
                            .Instance
                            .LogInfo($"RegistrationViewModel at ValidateSMSConfirmerCode: The customer was already a customer. Displaying AlreadyCustomerTitle, and starting polling");

                        // Stored and saved before the dialog flow starts, so a restart resumes it
                        // through LoadDataFromCheckPointAsync.
                        this._alreadyExistingCustomerMaskedEmailAddress = apiResponse.MaskedEmailAddress;

                        SaveRegistrationCheckPoint();

                        // -- NON AWAITABLE
                        StartLoginStatePollAndDisplayNotMeDialog(apiResponse.MaskedEmailAddress);
                        // Returning keeps the UI unlock in finally, while the started dialog flow
                        // continues on its own.
                        return;
                    }

                    MobileLogger
                      .Instance
                      .LogInfo($"RegistrationViewModel at ValidateSMSConfirmerCode: The user is a fresh newly registered user, changing ui mode");

                    // A new customer continues with name entry.
                    await ChangeUIModeAsync(PassengerAppEnumValues.RegistrationViewUIMode.NameEnter);
                }
                else
                {
                    // -- Clear the SMS Confirmer code because it does not matched
                    SMSConfirmerCode = null;
                }
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler
                    .HandleRuntimeException(ex, $"RegistrationViewModel at ValidateSMSConfirmerCode: Could not validate registration code, exception occured", "ErrorMessageOnValidateRegistrationCode");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Starts a login state poll request, and displays the not me dialog
        /// to the user. At first the manager will poll the server until the user has not responded
        /// with no me chosen, then the manager will send a no me request to the
        /// server, and then will poll the server until it confirms that the
        /// profile has been confirmed, when the confirmation has been made
        /// the dialog is dismissed, and the app will pull the 
        /// </summary>
        /// <param name="maskedEmailAddress">The masked email address</param>
        public async Task StartLoginStatePollAndDisplayNotMeDialog(string maskedEmailAddress)
        {
            try
            {
                MobileLogger
                    .Instance
                    .LogInfo("RegistrationViewModel at StartLoginStatePollAndDisplayNotMeDialog: Starting polling login state, and displaying not me dialog.");
              
                // Entering this mode saves a checkpoint whose LastUIMode is
                // WaitingForProfileConfirmation.
                await ChangeUIModeAsync(PassengerAppEnumValues.RegistrationViewUIMode.WaitingForProfileConfirmation);

                // A single poll first: if the server already says the profile is not under
                // confirmation, the user is logged in without ever seeing the dialog.
                PollLoginStateAPIResponse pollLoginStateApiResponse = await _customerAPIService.PollLoginState(_passengerAppPreferenceCache.UserName);
                if (APIResponseHandler.HandleApiResponseWithoutUserDialog(pollLoginStateApiResponse) && pollLoginStateApiResponse.IsUnderConfirmation == false)
                {
                    await LoginAlreadyConfirmedCostumer();
                }
                else
                {
                    // CanAnswerNotMe is set before the poller starts so the loop below runs at
                    // least once. The poller is not awaited and runs alongside the dialog.
                    CanAnswerNotMe = true;
                    PollLoginStateOnRefuseRegistration();

                    // The dialog reopens after each failed refusal. The loop ends when the poller
                    // clears CanAnswerNotMe, a refusal succeeds, the server reports the login as
                    // already confirmed, or the dialog is dismissed.
                    while (CanAnswerNotMe)
                    {
                        // -- User wants to confirm it's existance
                        CommonMobileEnumValues.MultiPurposeDialogResult dialogResult = await DialogHelper
                            .DisplayDismissableMultiPurposeDialog(
                                  TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("RegistrationViewModelAlreadyCustomerTitle"),
                                  TranslationManager.InstanceInIOCContainer.GetTranslationWithReplacedVariablesForCurrentCulture("RegistrationViewModelAlreadyCustomerContent", new List<KeyValuePair<string,string>>() { new KeyValuePair<string, string>("$emailAddress$", maskedEmailAddress)}),
                                  TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("RegistrationViewModelAlreadyCustomerNotMe"),
                                  _notMeDialogIdentifier);

                        // The dialog's only button text is the "not me" label, so a Yes result
                        // means the user rejects the existing account.
                        if (dialogResult == CommonMobileEnumValues.MultiPurposeDialogResult.Yes)
                        {
                            // This flag pauses the parallel poll while the refusal request runs.
                            // It is cleared again once the response has been handled.
                            IsWaitingForNotMeResult = true;

                            MobileLogger
                                .Instance
                                .LogInfo($"RegistrationViewModel at StartLoginStatePollAndDisplayNotMeDialog: The user said the account is not his/hers");
                            // The refusal takes the phone number end from the stored checkpoint,
                            // not from the bound property.
                            RefuseRegistrationFromAnotherDeviceAPIResponse notMeApiResponse = await this._customerAPIService.RefuseRegistration(_deviceManager.GetUniqueDeviceID(), this._passengerAppPreferenceCache.RegistrationCheckPoint.PhoneNumberEndUnformatted, SelectedPhoneCountry?.CountryCode, _passengerAppPreferenceCache.FirstStartDate);
                            // Success requires the server not to report an already confirmed login
                            // and the response handler to accept the reply. Any other outcome goes
                            // to the else branch.
                            if (notMeApiResponse?.IsLoginAlreadyConfirmed != true && await APIResponseHandler.HandleApiResponse(notMeApiResponse))
                            {
                                // IsNotMeChosen is set before the waiting flag is cleared. When
                                // the poller resumes it sees the choice and stops before acting on
                                // its own response.
                                IsNotMeChosen = true;
                                IsWaitingForNotMeResult = false;

                                MobileLogger
                                    .Instance
                                    .LogInfo($"{nameof(RegistrationViewModel)} at {nameof(StartLoginStatePollAndDisplayNotMeDialog)}: {nameof(_customerAPIService.RefuseRegistration)} api call was success. New {nameof(notMeApiResponse.NewCustomerId)} got back from server: {notMeApiResponse.NewCustomerId}. Overwriting stored CustomerID with the new one");

                                // Store the new customer id
                                this._passengerAppPreferenceCache.CustomerID = notMeApiResponse.NewCustomerId;

                                // This means on the next save mechanism the already existing account will be removed
                                _alreadyExistingCustomerMaskedEmailAddress = null;
                                // Continues as a new customer. Clearing the masked e-mail first
                                // keeps it out of the checkpoint this mode change saves.
                                await ChangeUIModeAsync(PassengerAppEnumValues.RegistrationViewUIMode.NameEnter);

                                return;
                            }
                            else
                            {
                                // Confirmed in the meantime: the dialog loop stops and the screen
                                // shows ProfileConfirmed. UIMode is set directly, so no checkpoint
                                // is saved. The still-running poller performs the login on its
                                // next not-under-confirmation reply.
                                if (notMeApiResponse?.IsLoginAlreadyConfirmed ?? false)
                                {
                                    CanAnswerNotMe = false;
                                    this.UIMode = PassengerAppEnumValues.RegistrationViewUIMode.ProfileConfirmed;
                                    IsWaitingForNotMeResult = false;
                                }

                                // Clearing the flag resumes the paused poller. The while loop then
                                // shows the dialog again unless CanAnswerNotMe was cleared.
                                IsWaitingForNotMeResult = false;
                            }
                        }
                        else if (dialogResult == CommonMobileEnumValues.MultiPurposeDialogResult.Dismissed)
                        {
                            // Dismissal returns without touching the flags, so the poller keeps
                            // running and can still log the user in.
                            MobileLogger
                                .Instance
                                .LogInfo($"RegistrationViewModel at StartLoginStatePollAndDisplayNotMeDialog: The Not me dialog has been dismissed");
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Cleared on an exception so the poller is not left paused indefinitely.
                IsWaitingForNotMeResult = false;
                CommonRuntimeErrorHandler
                    .HandleRuntimeException(ex, $"RegistrationViewModel at StartLoginStatePollAndDisplayNotMeDialog: Could not start polling login state, and displaying not me dialog.", "RegisterViewModelCouldNotPollLoginStateAndDisplayNotMeDialog");
            }
        }

        /// <summary>
        /// Polls the login state on refuse registration
        /// </summary>
        private async Task PollLoginStateOnRefuseRegistration()
        {
            // Stops only through a break: after a "not me" choice or after a confirmed login.
            // Exceptions are logged and the loop continues.
            while (true)
            {
                try
                {
                    MobileLogger
                        .Instance
                        .LogInfo($"RegistrationViewModel at PollLoginStateOnRefuseRegistration: Polling Login State on refused registration");

                    // The poll is sent before the flags are checked. While a refusal is in
                    // progress its response is discarded and the loop waits one interval before
                    // trying again.
                    PollLoginStateAPIResponse pollLoginStateApiResponse = await _customerAPIService.PollLoginState(_passengerAppPreferenceCache.UserName);
                    if (IsWaitingForNotMeResult)
                    {
                        await Task.Delay(PassengerAppConstans.RegistrationViewModelPollLoginStateIntervalInMiliseconds);
                        continue;
                    }

                    // A "not me" choice ends the poller for good, so it cannot log in the account
                    // the user just rejected.
                    if (IsNotMeChosen)
                    {
                        // -- Polling is ending to avoid possible race conditions
                        break;
                    }

                    // Responses the handler rejects are ignored and retried after the delay at the
                    // bottom of the loop.
                    if (APIResponseHandler.HandleApiResponseWithoutUserDialog(pollLoginStateApiResponse))
                    {
                        if (pollLoginStateApiResponse.IsUnderConfirmation == null)
                        {
                            // A missing value is reported by throwing. The catch below logs it and
                            // polling continues.
                            throw new InvalidOperationException($"{nameof(RegistrationViewModel)} at {nameof(PollLoginStateOnRefuseRegistration)}: The {nameof(pollLoginStateApiResponse.IsUnderConfirmation)} could not be null");
                        }

                        if (pollLoginStateApiResponse.IsUnderConfirmation == false)
                        {
                            MobileLogger
                                .Instance
                                .LogInfo($"{nameof(RegistrationViewModel)} at {nameof(PollLoginStateOnRefuseRegistration)}: The server returned the user is not under confirmation anymore. Getting user details. ");

                            // -- Stop polling
                            this.CanAnswerNotMe = false;
                            DialogHelper.DismissMultiPurposeDialogByIdentifier(this._notMeDialogIdentifier);
                            // Login runs while this loop is still active; the break follows only
                            // after the login call returns.
                            await LoginAlreadyConfirmedCostumer();
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    MobileLogger
                        .Instance
                        .LogException(ex, $"{nameof(RegistrationViewModel)} at {nameof(PollLoginStateOnRefuseRegistration)}: {nameof(Exception)} occured on polling login state in refused registration.");
                }

                // Wait between polls. Both the normal path and the exception path pass through
                // this delay.
                await Task.Delay(PassengerAppConstans.RegistrationViewModelPollLoginStateIntervalInMiliseconds);
            }
        }

        /// <summary>
        /// This function is called when the customer has already being confirmed
        /// </summary>
        private async Task LoginAlreadyConfirmedCostumer()
        {
            // Set directly instead of through ChangeUIModeAsync, so no checkpoint is saved and no
            // focus message is sent.
            this.UIMode = PassengerAppEnumValues.RegistrationViewUIMode.ProfileConfirmed;
            DialogHelper.DismissMultiPurposeDialogByIdentifier(this._notMeDialogIdentifier);

            // One handler is subscribed to both the success event and the terms-failure event. It
            // unsubscribes from both on its first call, so whichever event comes first proceeds.
            LoginManager.InstanceInIOCContainer.OnCustomerLoggedIn += LoginManager_OnCustomerLoggedInPollRefuseRegistration;
            LoginManager.InstanceInIOCContainer.OnActiveTermsAndConditionsLoadFailed += LoginManager_OnCustomerLoggedInPollRefuseRegistration;
            // The handler above runs when LoginManager raises either of these events.
            await LoginManager.InstanceInIOCContainer.LoginCustomerAfterRegistrationAsync();
        }

        /// <summary>
        /// Backs on login manager customer on login poll state refereshment
        /// </summary>
        /// <param name="sender">
        /// The event sender
        /// </param>
        /// <param name="e">
        /// The event arguments
        /// </param>
        private async void LoginManager_OnCustomerLoggedInPollRefuseRegistration(object sender, EventArgs e)
        {
            // The sender is cast to read the instance the handler must detach from; both
            // subscriptions are removed before any await.
            LoginManager instance = (LoginManager)sender;

            instance.OnCustomerLoggedIn -= LoginManager_OnCustomerLoggedInPollRefuseRegistration;
            instance.OnActiveTermsAndConditionsLoadFailed -= LoginManager_OnCustomerLoggedInPollRefuseRegistration;

            // Fetches the confirmed customer's details to fill the local profile.
            GetCustomerDataAPIResponse getCustomerDataApiResponse = await _customerAPIService.GetCustomerData();

            if (await APIResponseHandler.HandleApiResponse(getCustomerDataApiResponse))
            {
                MobileLogger
                            .Instance
                            .LogInfo($"{nameof(RegistrationViewModel)} at {nameof(PollLoginStateOnRefuseRegistration)}: The server returned Customer details: {getCustomerDataApiResponse.CustomerData?.ToDebugString()} ");

                if (getCustomerDataApiResponse.CustomerData == null)
                {
                    // A success response without customer data throws. This method is async void
                    // and nothing here catches it.
                    throw new ArgumentNullException("The CustomerData property must contain a value.");
                }

                _passengerAppPreferenceCache.FirstName = getCustomerDataApiResponse.CustomerData.FirstName;
                _passengerAppPreferenceCache.LastName = getCustomerDataApiResponse.CustomerData.LastName;
                // The phone number comes from the stored checkpoint, which is erased right after
                // inside ExitRegistrationWizardAndRedirectToMainScreen.
                _passengerAppPreferenceCache.PhoneNumber = _passengerAppPreferenceCache.RegistrationCheckPoint.PhoneNumberUnformatted;

                MobileLogger
                    .Instance
                        .LogInfo($"RegistrationViewModel at PollLoginStateOnRefuseRegistration: Cleared registration checkpoint for user, setting up _passengerAppPreferenceCache to use, redirecting to MainScreenViewModel ");

                // Erases the checkpoint, marks the fresh user and replaces the navigation root
                // with the main screen.
                ExitRegistrationWizardAndRedirectToMainScreen();
            }
            else
            {
                // On failure, waits one interval and starts a new, unawaited poll loop. Its next
                // confirmed result calls LoginAlreadyConfirmedCostumer, which subscribes this
                // handler again.
                await Task.Delay(PassengerAppConstans.RegistrationViewModelPollLoginStateIntervalInMiliseconds);
                PollLoginStateOnRefuseRegistration();
            }
        }

        /// <summary>
        /// Requests for the server to send another SMS Code to the current 
        /// phone number.
        /// </summary>
        /// <returns>The awaitable task</returns>
        public async Task ResendSMSCodeAsync()
        {
            // Runs only when a resender exists, that is, while on the SMS screen. It requests the
            // resend for the current unformatted phone number.
            if (SmsResender is { } representation &&
                await representation.ResendSmsCodeAsync(PhoneNumberUnformatted))
            {
                // Only a successful resend clears the typed code and restarts the countdown; a
                // failed one leaves both as they were.
                this.SMSConfirmerCode = null;

                // -- If the resend was success, starts the count down again   
                representation.StartCountDown();
            }
        }

        /// <summary>
        /// Checks the name fields validity
        /// </summary>
        private async void CheckNamesAreValid()
        {
            try
            {
                MobileLogger
                    .Instance
                    .LogInfo($"{nameof(RegistrationViewModel)} at {nameof(CheckNamesAreValid)}: Checking names validity for: {FirstName} , {LastName}");

                // Only these trimmed copies are validated and stored in the preference cache; the
                // bound FirstName and LastName keep exactly what was typed.
                string? trimmedFirstName = FirstName?.Trim();
                string? trimmedLastName = LastName?.Trim();

                await LockUserInterfaceAsync();

                // Checks run in order: first name empty, last name empty, first name pattern, last
                // name pattern. The first failure returns and finally unlocks.
                if (!FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(trimmedFirstName, nameof(trimmedFirstName), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelFirstName")))
                {
                    return;
                }

                if (!FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(trimmedLastName, nameof(trimmedLastName), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelLastName")))
                {
                    return;
                }

                // The pattern is anchored with ^ and $, so every character of the trimmed name
                // must be in the class. For example, O'Neil passes as letters plus an apostrophe.
                if (!FormValidatorHelper.StringPropertyValidationWithRegexPattern(trimmedFirstName, nameof(trimmedFirstName), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelFirstName"), @"^[\p{L}-\.\s']+$"))
                {
                    return;
                }

                if (!FormValidatorHelper.StringPropertyValidationWithRegexPattern(trimmedLastName, nameof(trimmedLastName), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelLastName"), @"^[\p{L}-\.\s']+$"))
                {
                    return;
                }

                // Names are stored before the mode change, so they remain even if loading terms
                // for the e-mail step fails.
                _passengerAppPreferenceCache.FirstName = trimmedFirstName;
                _passengerAppPreferenceCache.LastName = trimmedLastName;
                _passengerAppPreferenceCache.PhoneNumber = _passengerAppPreferenceCache.RegistrationCheckPoint.PhoneNumberUnformatted;
                // Entering the e-mail step loads the terms; if that fails the user stays on the
                // name screen.
                await ChangeUIModeAsync(PassengerAppEnumValues.RegistrationViewUIMode.EmailAddressEnter);
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler
                    .HandleRuntimeException(ex, $"RegistrationViewModel at CheckNamesAreValid: Could not validate name fields, exception occured", "ErrorMessageOnValidatingNames");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Registers the user and changes the UI 
        /// </summary>
        private async void RegisterUser()
        {
            try
            {
                MobileLogger
                    .Instance
                    .LogInfo($"{nameof(RegistrationViewModel)} at {nameof(RegisterUser)}: Registration started with data: UniqueId: {_deviceManager.GetUniqueDeviceID()}, CustomerId: {_passengerAppPreferenceCache.CustomerID}, {nameof(FirstName)}: {FirstName}, {nameof(LastName)}: {LastName}, {nameof(EmailAddress)}: {EmailAddress}, {nameof(NewsLetterAllowed)}: {NewsLetterAllowed}");

                // Locked before the checks; every early return still reaches the finally unlock.
                await LockUserInterfaceAsync();

                // Validation order: e-mail present, e-mail format, general terms, privacy policy,
                // next terms if published, profile creation. The first failure stops the method.
                if (!FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(EmailAddress, nameof(EmailAddress), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelEmailAddress")))
                {
                    return;
                }

                if (!FormValidatorHelper.EmailAddressValidation(EmailAddress, nameof(EmailAddress), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelEmailAddress")))
                {
                    return;
                }

                // The alert is not awaited; the method returns at once while the dialog is still
                // showing.
                if (!UserAcceptingGeneralTermsOfSercvice)
                {
                    DialogHelper.DisplayAlertDialog(
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorTitleValidationError"),
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelActiveTermsAndConditionsAcceptNeeded"),
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("Fix"));

                    return;
                }

                if (!FormValidatorHelper.BooleanTruePropertyValidation(UserAcceptingPrivacyPolicy, nameof(UserAcceptingPrivacyPolicy), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelPrivacyPolicy")))
                {
                    return;
                }

                // Accepting the next terms is required only when the server published them, i.e.
                // when NextTermsAndConditions is not null.
                if (HasNextTermsAndConditions && !UserAcceptedNextTermsAndConditions)
                {
                    DialogHelper.DisplayAlertDialog(
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorTitleValidationError"),
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelNextPublishedTermsAndConditionsAcceptNeeded"),
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("Fix"));

                    return;
                }

                if (!FormValidatorHelper.BooleanTruePropertyValidation(UserAllowingProfileCreation, nameof(UserAllowingProfileCreation), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelProfileCreationAllowed")))
                {
                    return;
                }

                // Sends the customer id from the SMS or refusal step, the names as bound, the
                // consents, the active terms id and the optional next terms id, stamped with the
                // current UTC time.
                CustomerRegistrationDoneAPIResponse apiResponse = await _customerAPIService.FinishRegistration(_deviceManager.GetUniqueDeviceID(), _passengerAppPreferenceCache.CustomerID, FirstName, LastName, EmailAddress, UserAllowingProfileCreation, NewsLetterAllowed, ActiveTermsAndConditions.Id, NextTermsAndConditions?.Id, DateTime.UtcNow);
                if (await APIResponseHandler.HandleApiResponse(apiResponse))
                {
                    MobileLogger
                        .Instance
                        .LogInfo($"RegistrationViewModel at RegisterUser: Finishing registration was success.");

                    // The user is logged in before the promotion code step, which calls
                    // AddPromotionCode on that session.
                    await LoginManager.InstanceInIOCContainer.LoginCustomerAfterRegistrationAsync();
                    // Moves to the promotion code step; this mode change saves a checkpoint.
                    await ChangeUIModeAsync(PassengerAppEnumValues.RegistrationViewUIMode.PromotionCodeEnter);
                }
                else
                {
                    //From the RegistrationBlockingErrorCodes enum there are two in the error response what the server has mapped
                    //to stop the client app, the APIResultCodes.EMAIL_DOMAIN_NOT_ALLOWED and APIResultCodes.EMAIL_ADDRESS_ALREADY_USED error codes
                    //When the respons is containing any of them the client side should delete it's locally stored customer data
                    //and should redirect the user to login to not let the user be in an invalid sate forever, just because of wrong 
                    //data what's no able to be changed inside the app
                    if (apiResponse.RegistrationBlockingErrorCode != null)
                    {
                        // Local data is wiped before the new wizard is pushed, so the user starts
                        // over with nothing left from this attempt.
                        await ApplicationLogic.WipeDataFromPhone();

                        // A new RegistrationViewModel becomes the navigation root.
                        Navigation.PushToRoot<RegistrationViewModel>((vm, p) =>
                        {
                           // The new instance skips any checkpoint and starts again from the logo
                           // screen.
                           vm.InitializeWithoutRegistrationCheckpointAsync();
                        });
                    }
                    
                }

            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler
                    .HandleRuntimeException(ex, $"RegistrationViewModel at RegisterUser: Could not finish registration, exception occured.", "ErrorMessageOnRegisterCustomer");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Lets the user continue without bank card registration
        /// </summary>
        private async void ContinueWithoutCardRegistration()
        {
            try
            {
              
                MobileLogger
                    .Instance
                    .LogInfo("RegistrationViewModel at ContinueWithoutCardRegistration: The user wants to continue without bankcard registration.");

                // Yes leaves the wizard without a card; No only logs and keeps the user on the
                // current screen.
                if (await DialogHelper
                            .DisplayYesNoDialog(
                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("RegistrationViewModelNoBankCardPairedTitle"),
                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("RegistrationViewModelNoBankCardPairedContent"),
                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("Yes"),
                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("No")))
                {
                    MobileLogger
                            .Instance
                            .LogInfo("RegistrationViewModel at ContinueWithoutCardRegistration: The user does not want to register bankcard");

                    // Erases the checkpoint and opens the main screen.
                    ExitRegistrationWizardAndRedirectToMainScreen();


                }
                else
                {
                    MobileLogger
                            .Instance
                            .LogInfo("RegistrationViewModel at ContinueWithoutCardRegistration: The user cancelled the continue without bankcard reigstration");
                }


            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler
                    .HandleRuntimeException(ex, $"RegistrationViewModel at ContinueWithoutCardRegistration: Could not navigate to the MainScreen", "ErrorMessageCantSwitchPage");
            }
        }

        /// <summary>
        /// Activate the promotion code
        /// </summary>
        private async void ActivatePromotionCode()
        {
            MobileLogger.Instance.LogInfo($"{nameof(RegistrationViewModel)} at {nameof(ActivatePromotionCode)}: User pushed the Add promotion code button.");
            try
            {
                // The UI is locked before the empty-code check; finally unlocks on every path.
                await LockUserInterfaceAsync();

                MobileLogger.Instance.LogInfo($"{nameof(RegistrationViewModel)} at {nameof(ActivatePromotionCode)}: Validating Promotion code on UI started. PromotionCode: {PromotionCode}");

                // An empty or whitespace code shows the invalid-promotion dialog and resets the
                // field instead of going through the generic validator.
                if (string.IsNullOrWhiteSpace(PromotionCode))
                {
                    await DialogHelper.DisplayAlertDialog(
                      TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_Promotions_PromoNotValid_Title"),
                      TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_Promotions_PromoNotValid_Description"),
                      TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_Promotions_PromoNotValid_Confirm"));
                    PromotionCode = null;
                    return;
                }

                if (!FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(PromotionCode, nameof(PromotionCode), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PromotionCode")))
                {
                    return;
                }

                MobileLogger.Instance.LogInfo($"{nameof(RegistrationViewModel)} at {nameof(ActivatePromotionCode)}: Validating Promotion successed.");

                // Reached only with a non-empty code. The server call uses the session set up by
                // the login in RegisterUser.
                AddPromotionCodeAPIResponse apiResponse = await _customerAPIService.AddPromotionCode(PromotionCode);
                if (await APIResponseHandler.HandleApiResponse(apiResponse))
                {
                    MobileLogger.Instance.LogInfo($"{nameof(RegistrationViewModel)} at {nameof(ActivatePromotionCode)}: Adding Promotion Code on server finished successfully. " +
                        $"Vouchers: {apiResponse.Vouchers.ToDebugString()}");
                    // The view can switch to its redeemed state. The code stays filled so the user
                    // can see what was applied.
                    this.PromotionCodeReedemed = true;
                }
                else
                {
                    // A rejected code is cleared so the user can type another.
                    this.PromotionCode = null;
                }
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler
                    .HandleRuntimeException(ex, $"RegistrationViewModel at ActivatePromotionCode: Could not activate promotion code, exception occured", "ErrorMessageActivatePromotionCode");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Registers the user bank card
        /// </summary>
        private async void RegisterBankCard()
        {
            try
            {
                await LockUserInterfaceAsync();

                MobileLogger.Instance
                    .LogInfo($"{nameof(RegistrationViewModel)} at {nameof(RegisterBankCard)}: Getting SimplePay Card Registration HTML form from server.");

                // The server returns an HTML form for card registration, which the modal page
                // renders.
                RegisterBankCardAPIResponse apiResponse = await _customerAPIService.RegisterBankCard();
                if (await APIResponseHandler.HandleApiResponse(apiResponse))
                {
                    MobileLogger.Instance
                        .LogInfo($"{nameof(RegistrationViewModel)} at {nameof(RegisterBankCard)}: Getting SimplePay Card registration HTML form from server finished successfully. Result: {apiResponse.SimplePayRegistrationFormHTMLContent}");
                    
                    // Unlocked before pushing the modal so the card form page is usable; the
                    // finally block issues a second unlock.
                    UnlockUserInterfaceAsync();

                    await this.Navigation.PushModalAsync<SimplePayCardAddViewModel>((viewModel, view) =>
                    {
                        // OnBankCardAddFinished is passed to the modal page, which reports the
                        // result through it.
                        viewModel.Initalize(apiResponse.SimplePayRegistrationFormHTMLContent, OnBankCardAddFinished);
                    });
                }
               
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler
                    .HandleRuntimeException(ex, $"RegistrationViewModel at RegisterBankCard: Could not get bank card registration HTML form, exception occured", "ErrorMessageOnRegisterBankCard");
            }
            finally
            {
               UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Ons the bank card add finished
        /// </summary>
        /// <param name="result">If true the bank card addd was successfull otherwise false</param>
        private void OnBankCardAddFinished(bool result)
        {
            try
            {
                MobileLogger.Instance
                    .LogInfo($"{nameof(RegistrationViewModel)} at {nameof(OnBankCardAddFinished)}: Card registration finished with result: {result}.");
                
                // A failed or cancelled card registration does nothing here, so the user stays on
                // the current step and can retry or continue without a card.
                if (result)
                {
                    MobileLogger.Instance
                        .LogInfo($"RegistrationViewModel at OnBankCardAddFinished: Card registration was success, redirecting user to MainScreenViewModel");
                    ExitRegistrationWizardAndRedirectToMainScreen();
                }
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler
                    .HandleRuntimeException(ex, $"RegistrationViewModel at OnBankCardAddFinished: Could not handle bankcard registration finish.", "ErrorMessageOnBankCardRegistrationFinish");
            }
        }

        /// <summary>
        /// Opens the terms and conditions document asyncronously
        /// </summary>
        private async Task OpenTermsAndConditionsAsync(string url)
        {
            try
            {
                // Locking is brief: the browser launch below is not awaited, so finally unlocks
                // right after the launch starts.
                await LockUserInterfaceAsync();

                MobileLogger
                    .Instance
                    .LogInfo($"{nameof(RegistrationViewModel)} at {nameof(OpenTermsAndConditionsAsync)}: Opening Next General Terms of Service document with browser. URL: '{url}'.");
                // Opens the terms in the external browser, outside the app.
                Browser.OpenAsync(url, BrowserLaunchMode.External);
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler
                    .HandleRuntimeException(ex, $"{nameof(RegistrationViewModel)} at {nameof(OpenTermsAndConditionsAsync)}: Could not open Terms and Conditions (url: {url}), exception occured.", "ErrorMessageOnOpenTermsOfService");
            }
            finally
            {
              UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Opens the privacy policy document associated with the registration
        /// </summary>
        private async void OpenPrivacyPolicy()
        {
            try
            {
                // Same pattern as OpenTermsAndConditionsAsync: lock, launch the external browser
                // without awaiting, unlock in finally.
                await LockUserInterfaceAsync();

                MobileLogger
                    .Instance
                    .LogInfo($"{nameof(RegistrationViewModel)} at {nameof(OpenPrivacyPolicy)}: Opening privacy policy document with browser. URL: '{_passengerAppPreferenceCache.PrivacyPolicyURL}'.");
                // The address comes from the preference cache at the time of the call.
                Browser.OpenAsync(_passengerAppPreferenceCache.PrivacyPolicyURL, BrowserLaunchMode.External);
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler
                    .HandleRuntimeException(ex, $"RegistrationViewModel at OpenPrivacyPolicy: Could not open privacy policy, exception occured.", "ErrorMessageOnOpenPrivacyPolicy");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Opens the simple pay payment general terms document
        /// </summary>
        /// <param name="obj">Unused</param>
        private void OpenSimplePayPaymentDocument(object obj)
        {
            try
            {
                // Opens a fixed document address in the external browser; the command parameter is
                // ignored.
                Browser.OpenAsync("http://simplepartner.hu/PaymentService/Fizetesi_tajekoztato.pdf", BrowserLaunchMode.External);
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler
                    .HandleRuntimeException(ex, $"RegistrationViewModel at OpenSimplePayPaymentDocument: Could not open SimplePay payment document, exception occured.", "RegistrationViewModelSimplePayDocumentOpenError");
            }
        }

        #endregion

        #region User input properties

        /// <summary>
        /// Backs up the passenger preference cache
        /// </summary>
        private readonly PassengerAppPreferenceCache _passengerAppPreferenceCache;

        /// <summary>
        /// Controlls the CustomerAPI
        /// </summary>
        private readonly CustomerAPIService _customerAPIService;

        /// <summary>
        /// Controlls the device operations
        /// </summary>
        private readonly DeviceManager _deviceManager;

        /// <summary>
        /// Questions the associated runtime cache
        /// </summary>
        private readonly RuntimeCache _runtimeCache;

        /// <summary>
        /// Backs up the UIMode property
        /// </summary>
        private PassengerAppEnumValues.RegistrationViewUIMode _uiMode;

        /// <summary>
        /// Backs up the PhoneNumberArea
        /// </summary>
        private string? _phoneNumberArea;

        /// <summary>
        /// Backs up the PhoneNumberEnd
        /// </summary>
        private string? _phoneNumberEnd;

        /// <summary>
        /// Backs up the SMSConfirmerCode
        /// </summary>
        private string? _smsConfirmerCode;

        /// <summary>
        /// Backs up the SmsResender
        /// </summary>
        private ConfirmSmsResenderViewModel? _smsResender;

        /// <summary>
        /// Indicates the elapsed time since last SMS code resend was requested by the
        /// customer
        /// </summary>
        private int _elapsedSecondsToResendRegistrationCode;

        /// <summary>
        /// Backs up the FirstName
        /// </summary>
        private string? _firstName;

        /// <summary>
        /// Backs up the LastName
        /// </summary>
        private string? _lastName;

        /// <summary>
        /// Backs up the EmailAddress
        /// </summary>
        private string? _emailAddress;

        /// <summary>
        /// Backs up the UserAcceptingGeneralTermsOfCondition
        /// </summary>
        private bool _userAcceptingGeneralTermsOfService;

        /// <summary>
        /// Backs up the next published terms and conditions
        /// </summary>
        private bool _userAcceptedNextTermsAndConditions;

        /// <summary>
        /// Backs up the ActiveTermsAndConditions field
        /// </summary>
        private TermAndConditionInfo? _activeTermsAndConditions;

        /// <summary>
        /// Backs up the published next terms and conditions
        /// </summary>
        private TermAndConditionInfo? _nextTermsAndConditions;

        /// <summary>
        /// Backs up the UserAcceptingPrivacyPolicy
        /// </summary>
        private bool _userAcceptingPrivacyPolicy;

        /// <summary>
        /// Backs up the UserAllowingProfileCreation
        /// </summary>
        private bool _userAllowingProfileCreation;

        /// <summary>
        /// Gets the masked email address of the already
        /// existing customer
        /// </summary>
        private string? _alreadyExistingCustomerMaskedEmailAddress;

        /// <summary>
        /// Backs up the NewsLetterAllowed field
        /// </summary>
        private bool _newsLetterAllowed;

        /// <summary>
        /// Backs up the promotion code field
        /// </summary>
        private string? _promotionCode;

        /// <summary>
        /// Backs up the available phone countries field
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<PhoneCountry>? _availablePhoneCountries;

        /// <summary>
        /// Backs up the selected phone country field
        /// </summary>
        private PhoneCountry? _selectedPhoneCountry;



        /// <summary>
        /// Gets or sets the associated ui mode
        /// </summary>
        public PassengerAppEnumValues.RegistrationViewUIMode UIMode
        {
            get => _uiMode;
            // SetProperty stores the value and raises the change notification the view binds to.
            set => SetProperty(ref _uiMode, value);
        }

        /// <summary>
        /// Gets or sets the phone number area
        /// </summary>
        public string? PhoneNumberArea
        {
            get => _phoneNumberArea;
            set
            {
                // Besides storing the value, notifies every property derived from the area,
                // including the formatted numbers and CanSendSMSConfirmerCode, then refreshes the
                // send command. SelectedPhoneCountry's setter also runs this code.
                SetProperty(ref _phoneNumberArea, value);
                NotifyPropertyChanged(nameof(PhoneNumber));
                NotifyPropertyChanged(nameof(this.PhoneNumberEndUnformatted));
                NotifyPropertyChanged(nameof(this.PhoneNumberUnformatted));
                NotifyPropertyChanged(nameof(this.PhoneNumberWithPlus));
                NotifyPropertyChanged(nameof(CanSendSMSConfirmerCode));
                // Only the area decides the strict mask pattern, so only this setter notifies it.
                NotifyPropertyChanged(() => UsePhoneNumberMaskBehaviorPattern);
                SendSMSConfirmerCodeCommand?.ChangeCanExecute();
            }
        }

        /// <summary>
        /// Gets or sets the phone number end
        /// </summary>
        public string? PhoneNumberEnd
        {
            get => _phoneNumberEnd;
            set
            {
                // Same notifications as the area setter except the mask pattern, which does not
                // depend on the number end.
                SetProperty(ref _phoneNumberEnd, value);
                NotifyPropertyChanged(nameof(PhoneNumber));
                NotifyPropertyChanged(nameof(this.PhoneNumberEndUnformatted));
                NotifyPropertyChanged(nameof(this.PhoneNumberUnformatted));
                NotifyPropertyChanged(nameof(this.PhoneNumberWithPlus));
                NotifyPropertyChanged(nameof(CanSendSMSConfirmerCode));
                SendSMSConfirmerCodeCommand?.ChangeCanExecute();
            }
        }

        /// <summary>
        /// Gets if the phone number should be validated with a strict pattern.
        /// </summary>
        public bool UsePhoneNumberMaskBehaviorPattern => PhoneNumberArea == "36";

        /// <summary>
        /// Gets the phone number end in unformatted way
        /// </summary>
        public string? PhoneNumberEndUnformatted =>
            PhoneNumberEnd?.Replace(" ", "");

        /// <summary>
        /// Gets the area code + phone number
        /// </summary>
        public string? PhoneNumber =>
           PhoneNumberArea + " " + PhoneNumberEnd;

        /// <summary>
        /// Gets the phone number with the + prefix
        /// </summary>
        public string? PhoneNumberWithPlus =>
            PhoneNumber == null ? null : PhoneNumber.StartsWith("+") ? PhoneNumber : "+" + PhoneNumber;

        /// <summary>
        /// Gets the phone number uunformatted
        /// </summary>
        public string? PhoneNumberUnformatted =>
            PhoneNumber?.Replace(" ", "");

        /// <summary>
        /// Gets if the PhoneNumberArea and PhoneNumberEnd
        /// are ok, so the registrationmanager is able to contact server
        /// </summary>
        public bool CanSendSMSConfirmerCode
        {
            get
            {
                // Both parts must contain a non-whitespace character. Example: area "36" and end
                // "" gives false, which disables the send command.
                if (string.IsNullOrWhiteSpace(PhoneNumberArea))
                {
                    return false;
                }

                if (string.IsNullOrWhiteSpace(PhoneNumberEnd))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Gets or sets the SMS confirmer code
        /// </summary>
        public string? SMSConfirmerCode
        {
            get => _smsConfirmerCode;
            set
            {
                // Every change re-evaluates CanCheckSMSConfirmerCode and the check command, so
                // clearing the code disables the button.
                SetProperty(ref _smsConfirmerCode, value);
                NotifyPropertyChanged(() => CanCheckSMSConfirmerCode);
                CheckSMSConfirmerCodeCommand?.ChangeCanExecute();
            }
        }

        /// <summary>
        /// Gets the can check sms confirmer code
        /// </summary>
        public bool CanCheckSMSConfirmerCode
        {
            get
            {
                // Any non-whitespace text enables the check; the digit pattern is applied only
                // when the command runs.
                if (string.IsNullOrWhiteSpace(SMSConfirmerCode))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Gets the sms resender
        /// </summary>
        public ConfirmSmsResenderViewModel? SmsResender
        {
            get => _smsResender;
            // The setter is private; only ChangeUIModeAsync creates and drops resenders.
            private set => SetProperty(ref _smsResender, value);
        }

        /// <summary>
        /// Gets or sets the first name
        /// </summary>
        public string? FirstName
        {
            get => _firstName;
            set
            {
                SetProperty(ref _firstName, value);
                // AreNamesFilled depends on both names, so both setters notify it.
                NotifyPropertyChanged(() => AreNamesFilled);
            }
        }

        /// <summary>
        /// Gets or sets the last name
        /// </summary>
        public string? LastName
        {
            get => _lastName;
            set
            {
                SetProperty(ref _lastName, value);
                NotifyPropertyChanged(() => AreNamesFilled);
            }
        }

        /// <summary>
        /// Gets the are names filled field, which indicates the first and last names
        /// are filled in
        /// </summary>
        public bool AreNamesFilled
        {
            get
            {
                // Example: first name "Anna" and last name "   " gives false, because
                // whitespace-only counts as empty.
                if (string.IsNullOrWhiteSpace(FirstName))
                {
                    return false;
                }

                if (string.IsNullOrWhiteSpace(LastName))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Gets or sets the email email address
        /// </summary>
        public string? EmailAddress
        {
            get => _emailAddress;
            set
            {
                // CanContinueWithEmailAddressAndAgreements reads the e-mail, so every change
                // re-evaluates it.
                SetProperty(ref _emailAddress, value);
                NotifyPropertyChanged(() => CanContinueWithEmailAddressAndAgreements);
            }
        }

        /// <summary>
        /// Gets or sets the user accepting general terms of service
        /// </summary>
        public bool UserAcceptingGeneralTermsOfSercvice
        {
            get => _userAcceptingGeneralTermsOfService;
            set
            {
                // General terms acceptance is one of the inputs of
                // CanContinueWithEmailAddressAndAgreements.
                SetProperty(ref _userAcceptingGeneralTermsOfService, value);
                NotifyPropertyChanged(() => CanContinueWithEmailAddressAndAgreements);
            }
        }

        /// <summary>
        /// Gets indicates the next terms and conditions are available
        /// </summary>
        public bool HasNextTermsAndConditions => NextTermsAndConditions != null;

        /// <summary>
        /// Gets or sets user accepted published next terms and conditions
        /// </summary>
        public bool UserAcceptedNextTermsAndConditions
        {
            get => _userAcceptedNextTermsAndConditions;
            set
            {
                // Matters only while HasNextTermsAndConditions is true.
                SetProperty(ref _userAcceptedNextTermsAndConditions, value);
                NotifyPropertyChanged(() => CanContinueWithEmailAddressAndAgreements);
            }
        }

        /// <summary>
        /// Gets or sets the active general terms and conditions
        /// </summary>
        public TermAndConditionInfo? ActiveTermsAndConditions
        {
            get => _activeTermsAndConditions;
            set
            {
                // Notifies AcceptActiveTermsAndConditionsLabelText as well, whose text uses the
                // next terms' activation date.
                SetProperty(ref _activeTermsAndConditions, value);
                this.NotifyPropertyChanged(() => this.HasNextTermsAndConditions);
                this.NotifyPropertyChanged(() => this.AcceptActiveTermsAndConditionsLabelText);
            }
        }

        /// <summary>
        /// Gets or sets the next published terms and conditions
        /// </summary>
        public TermAndConditionInfo? NextTermsAndConditions
        {
            get => _nextTermsAndConditions;
            set 
            {
                // HasNextTermsAndConditions depends only on this value, so each change updates the
                // view's next-terms section.
                SetProperty(ref _nextTermsAndConditions, value);
                this.NotifyPropertyChanged(() => this.HasNextTermsAndConditions);
            }
        }

        /// <summary>
        /// Gets the accept active terms and conditions label text
        /// </summary>
        public string? AcceptActiveTermsAndConditionsLabelText
        =>  TranslationManager
                    .InstanceInIOCContainer
                    .GetTranslationWithReplacedVariablesForCurrentCulture(nameof(PassengerAppTranslationTokenKeys.RegistrationViewModelAcceptActiveTermsAndConditionsLabelText),
                        new List<KeyValuePair<string, string?>>() { new KeyValuePair<string, string?>("$date$", this.NextTermsAndConditions?.ActivationDate.ToLocalTime().ToString("yyyy/MM/dd")) });

        /// <summary>
        /// Gets or sets the user accepting privacy policy
        /// </summary>
        public bool UserAcceptingPrivacyPolicy
        {
            get => _userAcceptingPrivacyPolicy;
            set
            {
                // Preset to true in OnViewAppearing; RegisterUser checks it again before
                // finishing.
                SetProperty(ref _userAcceptingPrivacyPolicy, value);
                NotifyPropertyChanged(() => CanContinueWithEmailAddressAndAgreements);
            }
        }

        /// <summary>
        /// Gets or sets the user allowing profile creation
        /// </summary>
        public bool UserAllowingProfileCreation
        {
            get => _userAllowingProfileCreation;
            set
            {
                // Preset to true in OnViewAppearing and sent to the server as the profile-creation
                // consent in FinishRegistration.
                SetProperty(ref _userAllowingProfileCreation, value);
                NotifyPropertyChanged(() => CanContinueWithEmailAddressAndAgreements);
            }
        }

        /// <summary>
        /// Gets or sets if the user want's the newsletter on email address
        /// </summary>
        public bool NewsLetterAllowed
        {
            get => _newsLetterAllowed;
            set
            {
                // No dependent properties. The value is saved in the checkpoint and sent in
                // FinishRegistration.
                SetProperty(ref _newsLetterAllowed, value);
            }
        }

        /// <summary>
        /// Gets if the registration can continue with email address
        /// and the agreements...
        /// </summary>
        public bool CanContinueWithEmailAddressAndAgreements
        {
            get
            {
                // The flag is false until the e-mail step has loaded terms. The remaining checks
                // mirror RegisterUser's validation order, apart from the e-mail format check.
                if (!_isTermsAndConditionsLoadedSuccessfull)
                {
                    return false;
                }

                if (string.IsNullOrWhiteSpace(EmailAddress))
                {
                    return false;
                }

                if (!UserAcceptingGeneralTermsOfSercvice)
                {
                    return false;
                }

                if (!UserAcceptingPrivacyPolicy)
                {
                    return false;
                }

                if (!UserAllowingProfileCreation)
                {
                    return false;
                }

                // Example: next terms published but not ticked gives false, even with every other
                // consent given.
                if (HasNextTermsAndConditions && !UserAcceptedNextTermsAndConditions)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Gets or sets the promotion code
        /// </summary>
        public string? PromotionCode
        {
            get => _promotionCode;
            // Cleared by ActivatePromotionCode when the code is empty or rejected.
            set { SetProperty(ref _promotionCode, value); }
        }

        /// <summary>
        /// Gets or sets the available phone countries
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<PhoneCountry>? AvailablePhoneCountries
        {
            get => _availablePhoneCountries;
            // Replaced as a whole by InitalizeAsync with a sorted copy, or set to null when the
            // cache holds no countries.
            set => SetProperty(ref _availablePhoneCountries, value);
        }

        /// <summary>
        /// Gets or sets the selected phone country
        /// </summary>
        public PhoneCountry? SelectedPhoneCountry
        {
            get => _selectedPhoneCountry;
            set 
            {
                // The chosen country's area is written into PhoneNumberArea, which triggers that
                // setter's notifications. A null selection clears the area and disables sending.
                SetProperty(ref _selectedPhoneCountry, value);
                PhoneNumberArea = value?.PhoneNumberArea;
            }
        }
        #endregion

        /// <summary>
        /// Backs up the can answer not me field
        /// </summary>
        public bool CanAnswerNotMe
        {
            get
            {
                // Read by the dialog loop's while condition and written by both that loop and the
                // poller, so access goes through its own lock.
                lock (_canAnswerNotMeLock)
                {
                    return _canAnswerNotMe;
                }
            }
            set
            {
                lock (_canAnswerNotMeLock)
                {
                    _canAnswerNotMe = value;
                }
            }
        }

        /// <summary>
        /// Backs up the can answer not me field
        /// </summary>
        private bool _canAnswerNotMe;

        /// <summary>
        /// Gets or sets the is not me chosen
        /// </summary>
        private bool IsNotMeChosen
        {
            get
            {
                // Set by the dialog loop after a successful refusal and read by the poller to
                // stop.
                lock (_isNotMeChosenLock)
                {
                    return _isNotMeChosen;
                }
            }
            set
            {
                lock (_isNotMeChosenLock)
                {
                    _isNotMeChosen = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the is waiting for not me result
        /// </summary>
        private bool IsWaitingForNotMeResult
        {
            get
            {
                // While true, the poller discards its responses. Set around the refusal request
                // and cleared after it completes or fails.
                lock (_isWaitingForNotMeResultLock)
                {
                    return _isWaitingForNotMeResult;
                }
            }
            set
            {
                lock (_isWaitingForNotMeResultLock)
                {
                    _isWaitingForNotMeResult = value;
                }
            }
        }


        /// <summary>
        /// Backs up the PromotionCodeReedemed field
        /// </summary>
        private bool _promotionCodeReedemed;

        /// <summary>
        /// Set to true after the server accepts a promotion code; nothing in this class resets it.
        /// </summary>
        public bool PromotionCodeReedemed
        {
            get => _promotionCodeReedemed;
            // Raises a change notification so the view can show the redeemed state.
            set => SetProperty(ref _promotionCodeReedemed, value);
        }


    }
}
