/*
 * Logs a passenger in on the server and then brings the app into a usable state. The public entry
 * points run a loop that calls a state handler, feeds the state it returns back in, and stops at
 * one of the two ending states. Each handler either returns the next state or does its final work
 * and returns an end state. Handlers cover login, profile restoration, inactive customers and
 * starting a new registration. After login, a terms-and-conditions processor raises an event that
 * starts the download of payment modes and start data. That step raises OnCustomerLoggedIn once
 * the data is saved.
 */
using QuateRen.PelraNex.Mobile.Common.Cache;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using static QuateRen.PelraNex.Mobile.PassengerApp.Entites.PassengerAppEnumValues;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using Plugin.FirebasePushNotifications;
using Microsoft.Maui.Devices;
using Device = Microsoft.Maui.Devices.DeviceInfo;
using Microsoft.Maui.Controls;
using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
using Microsoft.Maui.ApplicationModel;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerProfileRestoration;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase;
using System.Linq;
using QuateRen.PelraNex.Mobile.Common.Entities.LocalDatabase;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Managers;

public class LoginManager
{
    /// <summary>
    /// Prefix used in the exception log message written when the login loop fails.
    /// </summary>
    private const string TAG = "LOGINMANAGER";
    private readonly PassengerAppPreferenceCache _preferenceCacheInstance;
    private readonly RuntimeCache _runtimeCache;
    private readonly IAppVersionTrackingManager _appVersionTrackingManager;
    private readonly CustomerAPIService _customerAPIService;

    /// <summary>
    /// Guards _isLoginEnabled, so two concurrent callers cannot both see it true and both start the
    /// loop.
    /// </summary>
    private object _isLoginEnabledLock;
    /// <summary>
    /// Starts true in the constructor and is set false by the first caller to enter the loop. It is
    /// set true again only when the loop ends in LoginState.Ended.
    /// </summary>
    private bool _isLoginEnabled;
    /// <summary>
    /// Set false at the start of each start-data download and true only after every value has been
    /// stored. AllTermsAndConditionsAnswerredAsync reads it to decide whether to finish the login.
    /// </summary>
    private bool _isAfterLoginStartDataSaved;

    public event EventHandler? OnCustomerLoggedIn;
    public event EventHandler? OnActiveTermsAndConditionsLoadFailed;
    public event EventHandler? OnNewRegistrationNeeded;
    /// <summary>
    /// Resolves the container's LoginManager on every access rather than caching it here.
    /// </summary>
    public static LoginManager InstanceInIOCContainer => Resolver.Resolve<LoginManager>();

    public bool IsCustomerLoggedIn { get; private set; }

    public LoginManager(PassengerAppPreferenceCache passengerAppPreferenceCacheInstance)
    {
        _preferenceCacheInstance = passengerAppPreferenceCacheInstance;
        // These services come from the container during construction, so they must be registered
        // before the container builds this manager.
        _runtimeCache = Resolver.Resolve<RuntimeCache>();
        _appVersionTrackingManager = Resolver.Resolve<IAppVersionTrackingManager>();
        _customerAPIService = Resolver.Resolve<CustomerAPIService>();

        _isLoginEnabledLock = new object();
        _isLoginEnabled = true;
     }

    public async Task LoginCustomerAsync()
    {
        await LoginCustomerAsync(false);
    }

    public async Task LoginCustomerAfterRegistrationAsync()
    {
        await LoginCustomerAsync(true);
    }

    /// <summary>
    /// A plain login does nothing if another login holds the flag. A login after registration
    /// bypasses that check. This is needed because the new-registration path ends without
    /// re-enabling the flag.
    /// </summary>
    private async Task LoginCustomerAsync(bool isAfterRegistration)
    {
        try
        {
            lock (_isLoginEnabledLock)
            {
                if (!isAfterRegistration && !_isLoginEnabled)
                {
                    return;
                }

                _isLoginEnabled = false;
            }

            // Starting from Ended as the previous state means a first ProfileRestoration step is
            // always treated as the first entry. The dialog that announces restoration is shown
            // once per session.
            LoginState previousLoginState = LoginState.Ended;
            LoginState newLoginState = LoginState.TryingToLogin;

            do
            {
                // The step gets the current pair of states before the pair is shifted. For
                // example, with Ended→TryingToLogin and a returned ProfileRestoration, the next
                // call receives TryingToLogin→ProfileRestoration.
                var loginStep = PerformLoginStepAsync(previousLoginState, newLoginState);
                previousLoginState = newLoginState;
                newLoginState = await loginStep;
            }
            // The loop only stops on the two ending states. A state that keeps returning
            // TryingToLogin or ProfileRestoration makes it repeat.
            while (newLoginState != LoginState.Ended
                && newLoginState != LoginState.EndedWithStartingNewRegistration);

            // EndedWithStartingNewRegistration leaves logins disabled, so later plain
            // LoginCustomerAsync calls return at once. The exception path below leaves them
            // disabled too.
            if (newLoginState == LoginState.Ended)
            {
                lock (_isLoginEnabledLock)
                {
                    _isLoginEnabled = true;
                }
            }
        }
        catch (Exception e)
        {
            // Reached by any exception thrown in the loop, including the missing-value checks in
            // TryToLoginAsync and the default case of the state switch. The user is shown a
            // confirmer that exits the app.
            MobileLogger.Instance.LogException(e, $"{TAG} bejelentkezéskor Exception keletkezett.");

            IsCustomerLoggedIn = false;
            await DialogHelper.DisplayExitConfirmerAndExit(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageLoginHeaderText"),
            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageLoginBody"));
        }
    }

    private async Task<LoginState> PerformLoginStepAsync(LoginState previousLoginState, LoginState newloginState)
    {
        MobileLogger.Instance.LogInfo($"{nameof(LoginManager)} at {nameof(PerformLoginStepAsync)}: {nameof(previousLoginState)}={previousLoginState}, {nameof(newloginState)}={newloginState}");

        // The states form this graph. TryingToLogin leads to SuccessfullyLoggedIn, TryingToLogin,
        // InactiveCustomer or ProfileRestoration. ProfileRestoration leads to TryingToLogin,
        // ProfileRestoration or NewRegistrationNeeded. Every other state ends the loop.
        switch (newloginState)
        {
            case LoginState.TryingToLogin:
                return await TryToLoginAsync();

            case LoginState.SuccessfullyLoggedIn:
                // The result of HandleSuccessfullyLoggedInAsync is discarded here, and Ended is
                // returned directly.
                await HandleSuccessfullyLoggedInAsync();
                return LoginState.Ended;

            case LoginState.InactiveCustomer:
                await HandleInactiveCustomerAsync();
                return LoginState.Ended;

            case LoginState.ProfileRestoration:
                // False only when restoration is being retried straight after a failed restoration
                // attempt. In that case the introductory dialog is not shown again.
                bool isFirstEntering = previousLoginState != LoginState.ProfileRestoration;
                return await RestoreProfileAsync(isFirstEntering);

            case LoginState.NewRegistrationNeeded:
                await StartNewRegistrationAsync();
                return LoginState.EndedWithStartingNewRegistration;

            case LoginState.Ended:
                return newloginState;

            default:
                // An unknown state is thrown here and caught in LoginCustomerAsync, which then
                // offers to exit the app.
                throw new ArgumentException($"'{newloginState}' is invalid value of type {nameof(LoginState)}.");
        }
    }

    private async Task<LoginState> TryToLoginAsync()
    {
        // Each required value is checked for null, empty or whitespace, in order. The first
        // missing one throws, and no server call is made.
        var deviceUniqueId = DependencyService.Get<IPlatformSpecificFunctions>().GetDeviceUniqueIdentifier();

        if (string.IsNullOrWhiteSpace(deviceUniqueId))
        {
            throw new ArgumentNullException("Nem sikerült kikérni a készülék egyedi azonosítóját.");
        }

        if (string.IsNullOrWhiteSpace(_preferenceCacheInstance.UserName))
        {
            throw new ArgumentNullException("Nem sikerült kikérni az eltárolt felhasználónevet.");
        }

        var deviceFirebaseToken = CrossFirebasePushNotification.Current.Token;

        if (string.IsNullOrWhiteSpace(deviceFirebaseToken))
        {
            throw new ArgumentNullException("Nem sikerült kikérni a készülék firebase azonosítóját.");
        }

        var operatingSystem = DependencyService.Get<IPlatformSpecificFunctions>().GetOSVersion();

        if (string.IsNullOrWhiteSpace(operatingSystem))
        {
            throw new ArgumentNullException("Nem sikerült kikérni a készülék operációs rendszerének azonosítóját.");
        }

        // Joins device details and the current version code into one comma-separated text, for
        // example "DeviceId=…, OS=…, Manufacturer=…, Model=…, ClientVersion=…".
        var extraInfo = $"DeviceId={deviceUniqueId}, " +
                        $"OS={operatingSystem}, " +
                        $"Manufacturer={Device.Manufacturer}, " +
                        $"Model={Device.Model}, " +
                        $"ClientVersion={_appVersionTrackingManager.CurrentVersionCode}";

        // The device identifier is passed in two argument positions. The iOS VoIP token is read
        // from the preference cache without any check.
        LoginCustomerAPIResponse apiResponse = await _customerAPIService.LoginCustomer(_preferenceCacheInstance.UserName, deviceUniqueId, deviceUniqueId, deviceFirebaseToken, extraInfo, _preferenceCacheInstance.VoipPushNotificationTokenForiOS);

        if (apiResponse.Success)
        {
            // Both tokens are stored in the preference cache before the loop moves on to the
            // success handler.
            _preferenceCacheInstance.CurrentBearerToken = apiResponse.AccessToken;
            _preferenceCacheInstance.CurrentBearerRefreshToken = apiResponse.RefreshToken;
            return LoginState.SuccessfullyLoggedIn;
        }
        else if (apiResponse.IsCommunicationError)
        {
            // The user must dismiss the dialog before the loop tries again. A lasting
            // communication error therefore repeats this dialog and the login until it succeeds.
            await DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageLoginHeaderText"),
                   TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageLoginBody"),
                   TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"),
                   null);

            return LoginState.TryingToLogin;
        }
        else if (apiResponse.IsCustomerInactive)
        {
            return LoginState.InactiveCustomer;
        }
        else
        {
            // Any failure that is neither a communication error nor an inactive customer leads to
            // profile restoration.
            return LoginState.ProfileRestoration;
        }
    }

    private async Task<LoginState> HandleSuccessfullyLoggedInAsync()
    {
        // Both "all answered" and "nothing to answer" go to the same handler. A failed load of
        // unaccepted terms is only forwarded as OnActiveTermsAndConditionsLoadFailed. In that case
        // IsCustomerLoggedIn is not set here.
        CustomerTermsAndConditionsProcessor termsAndConditionProcessor = new()  ;
        termsAndConditionProcessor.OnAllTermsAndConditionsAnswerred += TermsAndConditionsProcessor_AllTermsAndConditionsAnswerred;
        termsAndConditionProcessor.OnNoAnswerrableTermsAndConditions+= TermsAndConditionsProcessor_AllTermsAndConditionsAnswerred;
        termsAndConditionProcessor.OnGetUnacceptedTermsAndConditionsFailed+= TermsAndConditionsProcessor_GetUnacceptedTermsAndConditionsFailed;

        // The login completes through the processor's events, not through the return value of this
        // method.
        await termsAndConditionProcessor.StartAsync();

        return LoginState.Ended;
    }

    private async Task HandleInactiveCustomerAsync()
    {
        MobileLogger.Instance.LogInfo($"The server responded, the customer is inactive. Displaying Exit confirmer and exiting application");

        // The flag is cleared before the blocking exit dialog, so code that runs meanwhile sees a
        // logged-out customer.
        IsCustomerLoggedIn = false;
        await DialogHelper.DisplayExitConfirmerAndExit(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LoginManagerCustomerInactiveErrorTitle"),
            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LoginManagerCustomerInactiveErrorBody"));
    }

    private async Task<LoginState> RestoreProfileAsync(bool isFirstEntering)
    {
        // The introductory dialog inside this branch is not awaited.
        if (isFirstEntering)
        {
            //It is the first profile restoration try in this login session, inform user about the process
            DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LoginManagerProfileRestorationTitle"),
            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LoginManagerProfileRestorationBody"),
            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"),
            null);
        }

        // The restoration request therefore starts while the introductory dialog may still be
        // showing. The device identifier is sent as the Password field.
        var profileRequestApiResponse = await _customerAPIService.RequestProfileRestorationAsync(
            new ProfileRestorationDetails() 
            { 
                CustomerId = _preferenceCacheInstance.CustomerID, 
                UserName = _preferenceCacheInstance.UserName,
                Password = DependencyService.Get<IPlatformSpecificFunctions>().GetDeviceUniqueIdentifier()
            });
        
        if (profileRequestApiResponse.Success)
        {
            await DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LoginManagerSuccessfulProfileRestorationRequestTitle"), 
            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LoginManagerSuccessfulProfileRestorationRequestBody"), 
            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"),null);
            // After a successful request the user confirms with OK, and the loop then retries the
            // login from the start.
            return LoginState.TryingToLogin;
        }
        else
        {
            if (profileRequestApiResponse.IsProfileDeleted)
            {
                // A deleted profile cannot be restored, so the flow switches to a fresh
                // registration without showing a dialog here.
                return LoginState.NewRegistrationNeeded;
            }
            else
            {
                await DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LoginManagerFailedProfileRestorationRequestTitle"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LoginManagerFailedProfileRestorationRequestBody"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"), null);
                // After any other failure, the user dismisses a dialog each time and the request
                // is repeated.
                return LoginState.ProfileRestoration;
            }
        }
    }

    private async Task StartNewRegistrationAsync()
    {
        // The dialog is started but awaited only later. The stored user data and local database
        // are cleared while it is on screen.
        var dialogTask = DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LoginManagerStartNewRegistrationTitle"),
            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LoginManagerStartNewRegistrationBody"),
            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"), null);

        _preferenceCacheInstance.ClearUserInformation();
        await PassengerLocalDatabaseManager.PassengerLocalDatabase.EraseValuesAsync();

        // Subscribers are notified after the local data has been erased but before the user
        // confirms the dialog.
        OnNewRegistrationNeeded?.Invoke(this, EventArgs.Empty);

        await dialogTask;//Customer should press OK before continue

        // Navigation waits for the dialog. The registration root page's callback starts the
        // registration flow without the checkpoint.
        ViewModelNavigation.GetCurrentRootViewModel().Navigation.PushToRoot<RegistrationViewModel>((vm, page) =>
        {
            vm.InitializeWithoutRegistrationCheckpointAsync();
        }, null);
    }

    private void TermsAndConditionsProcessor_GetUnacceptedTermsAndConditionsFailed(object? sender, EventArgs e)
    {
        OnActiveTermsAndConditionsLoadFailed?.Invoke(this, EventArgs.Empty);
    }

    private void TermsAndConditionsProcessor_AllTermsAndConditionsAnswerred(object? sender, EventArgs e)
    {
        // The returned task is not awaited. The event handler returns at the first await inside,
        // and the rest runs on its own.
        AllTermsAndConditionsAnswerredAsync();
    }

    private async Task AllTermsAndConditionsAnswerredAsync()
    {
        // This method catches its own exceptions, so the start-data download below always follows.
        await GetB2BPaymentModesAsync();
        await GetAfterLoginStartData();
        // The start-data download shows its own exit confirmer on failure. This return stops
        // before the profile picture and the logged-in event.
        if (!_isAfterLoginStartDataSaved)
        {
            return;
        }
        await ImageLogic.GetAndSaveProfilePictureFromServer();

        // IsCustomerLoggedIn becomes true only here, after payment modes, start data and the
        // profile picture have all been handled.
        IsCustomerLoggedIn = true;
        OnCustomerLoggedIn?.Invoke(this, EventArgs.Empty);
    }

    public async Task GetB2BPaymentModesAsync()
    {
        try
        {
            // A failed fetch does not stop the login. It shows a dialog that is not awaited and
            // sets a runtime-cache flag.
            var b2bPaymentFetchSuccess = await PaymentLogic.GetB2BPaymentModesFromServerAsync();

            if (!b2bPaymentFetchSuccess)
            {
                DialogHelper.DisplayAlertDialog(
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LoginManagerB2BPaymentModeFetchFailedTitle"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LoginManagerB2BPaymentModeFetchFailedContent"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LoginManagerB2BPaymentModeFetchFailedOk"),
                    null);
                // The flag is stored under the enum member's name as its cache key.
                _runtimeCache.AddValueToCache(PassengerAppRuntimeCacheKeyValues.B2BPaymentOptionsFailedToFetch.ToString(), true);
            }
        }
        catch (Exception e)
        {
            // Exceptions are only logged, so a thrown error leaves no runtime-cache flag, unlike a
            // reported failure.
            MobileLogger.Instance.LogException(e, $"{nameof(LoginManager)} at {nameof(GetB2BPaymentModesAsync)}: Could not get and handle B2B payment modes, exception occured.");
        }
    }

    public async Task GetAfterLoginStartData()
    {
        try
        {
            // This is reset first so that a flag from an earlier successful run cannot let a
            // failed run continue the login.
            _isAfterLoginStartDataSaved = false;
            GetAfterLoginStartDataAPIResponse loginStartDataResponse = await _customerAPIService.GetAfterLoginStartData();

            // A null or unsuccessful response clears IsCustomerLoggedIn and starts the exit
            // confirmer without awaiting it. The save flag stays false.
            if (loginStartDataResponse == null || !loginStartDataResponse.Success)
            {
                IsCustomerLoggedIn = false;
                DialogHelper.DisplayExitConfirmerAndExit(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageTitleGetAfterLoginStartData"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageOnGetAfterLoginStartDataUserFriendly"));
                return;
            }

            // A null location list passes null to ReplaceFavouritePlacesAsync. A favourite with a
            // null Address, null Coordinates or null Id throws here and is handled by the catch
            // below.
            await PassengerLocalDatabaseManager.PassengerLocalDatabase.ReplaceFavouritePlacesAsync(loginStartDataResponse.FavouriteLocationInfos?.Select(favouritePlace => new FavouritePlaceLite()
            {
                AddressName = favouritePlace.Address.Name,
                Area = favouritePlace.Address.Area,
                City = favouritePlace.Address.City,
                ClientCustomName = favouritePlace.CustomName,
                Country = favouritePlace.Address.Country,
                ServerID = favouritePlace.Id.Value,
                Latitude = favouritePlace.Address.Coordinates.Latitude,
                Longitude = favouritePlace.Address.Coordinates.Longitude,
                Number = favouritePlace.Address.Number,
                Street = favouritePlace.Address.Street,
                Type = (int)EnumMapper.MapFavouriteLocationTypeToFavouritePlaceType(favouritePlace.FavouriteLocationType),
                ZipCode = favouritePlace.Address.ZipCode
            }).ToArray());

            await FinancialLogic.RefreshBankCardsAndVouchersAsync(loginStartDataResponse);

            // Car abilities come first and extra abilities are appended. Either list may be null
            // and is then treated as empty. For example, 2 car and 3 extra abilities give 5 rows,
            // the first two typed as CarAbility.
            List<AbilityLite> availableAbilities = loginStartDataResponse.CarAbilities?.Select(k => new AbilityLite()
            {
                DisplayName = k.DisplayName,
                CommonName = k.Name,
                ServerID = k.Id,
                AbilityType = (int)PassengerAppEnumValues.AbilityType.CarAbility

            }).ToList() ?? new List<AbilityLite>();

            availableAbilities.AddRange(loginStartDataResponse.ExtraAbilities?.Select(k => new AbilityLite()
            {
                DisplayName = k.DisplayName,
                CommonName = k.Name,
                ServerID = k.Id,
                AbilityType = (int)PassengerAppEnumValues.AbilityType.ExtraAbility

            }) ?? Enumerable.Empty<AbilityLite>());

            await PassengerLocalDatabaseManager.PassengerLocalDatabase.ReplaceAvailableAbilitiesAsync(availableAbilities.ToArray());

            // The tariff is stored even when it is null; a null value only adds a warning to the
            // log.
            _preferenceCacheInstance.ActualTariff = loginStartDataResponse.Tariff;
            if (loginStartDataResponse.Tariff == null)
            {
                MobileLogger.Instance.LogWarning($"{nameof(LoginManager)} at {nameof(GetAfterLoginStartData)}: The tarrif returned by server is null.");
            }
            _preferenceCacheInstance.LastOrderedAddressFroms = loginStartDataResponse.LastAddressFroms;
            _preferenceCacheInstance.LastOrderedAddressTos = loginStartDataResponse.LastAddressTos;
            _preferenceCacheInstance.MinimumDistanceToOrderInMeter = loginStartDataResponse.MinimumOrderAirDistanceMeter;
            _preferenceCacheInstance.DistanceToReusePickupPointsInMeter = loginStartDataResponse.DistanceToReusePickupPointsInMeters;

            // When no coordinates are sent, the stored map centre keeps its previous values and an
            // error is logged.
            if (loginStartDataResponse.OrderClientDefaultMapCenterCoordinates != null)
            {
                _preferenceCacheInstance.DefaultMapCenterCoordinateLatitude = loginStartDataResponse.OrderClientDefaultMapCenterCoordinates.Latitude;
                _preferenceCacheInstance.DefaultMapCenterCoordinateLongitude = loginStartDataResponse.OrderClientDefaultMapCenterCoordinates.Longitude;
            }
            else
            {
                MobileLogger.Instance.LogError($"{nameof(LoginManager)} at {nameof(GetAfterLoginStartData)}: {nameof(loginStartDataResponse)}.{nameof(loginStartDataResponse.OrderClientDefaultMapCenterCoordinates)} does not contained value. (was null)");
            }
            
            _preferenceCacheInstance.MapInactivityRefreshThresoldInMinute = loginStartDataResponse.OrderClientMapInactivityRefreshThresoldMinute;
            _preferenceCacheInstance.RideStatePollThresoldInSec = loginStartDataResponse.OrderClientRideStatePollThresoldSec;
            _preferenceCacheInstance.CustomerPromotionCodeToShare = loginStartDataResponse.InvitationCode;
            _preferenceCacheInstance.DispatcherHQPhoneNumber = loginStartDataResponse.DispatcherHQPhoneNumber;
            _preferenceCacheInstance.LightWeightOfferRefreshTimeInSec = loginStartDataResponse.LightWeightOfferRefreshTimeInSec;
            // This is set only after every preference write above has completed without throwing.
            _isAfterLoginStartDataSaved = true;

            return;
        }
        catch (Exception e)
        {
            // Any exception while downloading or saving leaves the save flag false and clears
            // IsCustomerLoggedIn. The exit confirmer is started without being awaited.
            MobileLogger.Instance.LogException(e, "LOGINMANAGER bejelentkezés utáni adatok letöltésekor és mentésekor Exception keletkezett.");

            IsCustomerLoggedIn = false;
            DialogHelper.DisplayExitConfirmerAndExit(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageTitleGetAfterLoginStartData"), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageOnGetAfterLoginStartDataUserFriendly"));
            return;
        }
    }
}
