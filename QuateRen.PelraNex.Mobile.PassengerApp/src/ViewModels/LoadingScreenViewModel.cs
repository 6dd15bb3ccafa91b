/*
 * Runs the passenger app's startup splash screen. Initalize starts InitalizeApplication on a
 * background task. That method asks for location and notification permissions on the main thread,
 * registers for push notifications, picks a server, stores pre-start settings in the preference
 * cache and checks the minimum app version. It then uses the stored customer state to choose
 * between registration and a login through the shared LoginManager, whose three events are handled
 * here. On login, OnCustomerLoggedIn looks for an active ride and opens either the ride tracker or
 * the main screen. Failing steps call DisplayRetryConfirmer, which reruns the sequence or exits
 * the app.
 */
using QuateRen.PelraNex.Data.Common;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Exceptions;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Logic;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Tasks;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.Mobile.PassengerApp.Tasks;
using QuateRen.PelraNex.Mobile.PassengerApp.Views;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerApplicationStartValidation;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using Plugin.FirebasePushNotifications;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Maui;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Dispatching;
using Resolver=QuateRen.PelraNex.Mobile.Common.IOC.Resolver;


namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
public class LoadingScreenViewModel : ViewModel
{
    /// <summary>
    /// Created lazily on first access to TryEnterSuperAdminModeCommand and then reused for the life
    /// of this view model.
    /// </summary>
    private Command? _tryEnterSuperAdminModeCommand;

    private readonly ServerDistributorManager serverDistributorManager;
    private readonly DeviceManager deviceManager;

    private readonly CustomerAPIService _customerApiService;
    private readonly CustomerOrderAPIService _customerOrderApiService;

    private readonly PassengerAppPreferenceCache _preferenceCache;
    private readonly PermissionPluginManager _permissionManager;
    private readonly PassengerPushNotificationManager _pushNotificationManager;
    /// <summary>
    /// One source serves every startup run of this instance, including retries started from
    /// DisplayRetryConfirmer and OnActiveTermsAndConditionsLoadFailed. It is cancelled only by the
    /// super admin command and never replaced. After cancellation, any later run therefore returns
    /// at its first token check.
    /// </summary>
    private CancellationTokenSource _cts = new CancellationTokenSource();
    

    /// <summary>
    /// Can always execute, since its CanExecute delegate returns true. Running it cancels the
    /// current startup run so that it stops at its next token check, then opens the super admin
    /// screen. The callback given to that screen replaces the main page with a new loading screen
    /// and view model and calls Initalize on it. The new view model has its own uncancelled token
    /// source, so startup runs again from the start.
    /// </summary>
    public Command TryEnterSuperAdminModeCommand
    {
        get
        {
            if (_tryEnterSuperAdminModeCommand == null)
            {
                _tryEnterSuperAdminModeCommand = new Command(() =>
                {
                    _cts.Cancel();
                    DeviceAdministratorLogic.TryShowSuperAdminScreen(null, () =>
                    {

                        // A new view model is built instead of reusing this one, because this
                        // instance's token is already cancelled and any run started here would
                        // return at once.
                        Application.Current.MainPage = ViewFactory.CreatePage<LoadingScreenViewModel, LoadingScreenView>(false, (vm, v) =>
                                                                                                {
                                                                                                    vm.Initalize();
                                                                                                });
                    });
                }, () => { return true; });
            }


            return _tryEnterSuperAdminModeCommand;
        }
        
    }
   
    /// <summary>
    /// Every dependency comes from the shared resolver rather than through constructor parameters.
    /// The constructor only fills the two display properties and does not start loading; Initalize
    /// must be called for that.
    /// </summary>
    public LoadingScreenViewModel()
    {
        serverDistributorManager = Resolver.Resolve<ServerDistributorManager>();
        deviceManager = Resolver.Resolve<DeviceManager>();

        _customerApiService = Resolver.Resolve<CustomerAPIService>();
        _customerOrderApiService = Resolver.Resolve<CustomerOrderAPIService>();

        _preferenceCache = Resolver.Resolve<PassengerAppPreferenceCache>();
        _permissionManager = Resolver.Resolve<PermissionPluginManager>();
        _pushNotificationManager = Resolver.Resolve<PassengerPushNotificationManager>();

        // Shows the app version and the unique device ID joined by " | ". A version of 2.1 and a
        // device ID of abc would show as "2.1 | abc".
        VersionString = AppInfo.VersionString + " | " + deviceManager.GetUniqueDeviceID();
        // Shows the overridden distributor server address from the preference cache if one is
        // stored, otherwise a fixed default address.
        URL = _preferenceCache.OverridenDistributorServerUrl ?? "https://services.taxi-operator.example:8080";
    }

    /// <summary>
    /// Starts InitalizeApplication on a thread-pool task so the caller's thread is not blocked.
    /// Because InitalizeApplication is async void, the task finishes at that method's first await,
    /// and later exceptions are handled by its own catch blocks, not here.
    /// </summary>
    public void Initalize()
    {
        try
        {
            Task t = new Task(() => InitalizeApplication(_cts.Token));
            t.Start();
        }
        catch (Exception ex)
        {
            // Reached only if creating or starting the task fails. Startup cannot proceed then, so
            // after the error is reported the app is closed.
            CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(LoadingScreenViewModel)} at {nameof(OnViewAppearing)}: May could not start InitalizeApplication, exception occured", "ErrorMessageOnGetPreStartData");
            deviceManager.ExitApplication();
        }

    }

    public override void OnViewAppearing()
    {
        base.OnViewAppearing();
        // Records in the shared ViewRenderingState that this view has been rendered.
        Resolver.Resolve<ViewRenderingState>().IsViewRendered = true;
    }

   


    /// <summary>
    /// The main startup sequence, run by Initalize, by DisplayRetryConfirmer on retry, and on iOS
    /// by OnActiveTermsAndConditionsLoadFailed. The token is checked before the permission phase,
    /// server selection and pre-start data loading, so a cancelled run stops at the next check.
    /// Each failure path shows the retry dialog and returns. The login path ends by handing control
    /// to the LoginManager events.
    /// </summary>
    private async void InitalizeApplication(CancellationToken token)
    {
        try
        {
            if (token.IsCancellationRequested)
            {
                return;
            }

            MobileLogger.Instance.LogInfo($"{nameof(LoadingScreenViewModel)} at {nameof(InitalizeApplication)}: Starting initalizing application");

            CurrentStatus = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ProgressSplashScreenLoadingStarted");
            // DateTime.MinValue marks a first start date that was never stored, so the date is
            // written only once, on the first launch.
            if (_preferenceCache.FirstStartDate == DateTime.MinValue)
            {
                MobileLogger.Instance.LogInfo($"{nameof(LoadingScreenViewModel)} at {nameof(InitalizeApplication)}: The application first started now: {DateTime.Now}");
                _preferenceCache.FirstStartDate = DateTime.Now;
            }


            #region FireBaseRegiser

            // Android need permission.POST_NOTIFICATION for push message receiving. It must be requested before request for fcm token (in CrossFirebasePushNotification.Current.RegisterForPushNotificationsAsync();)
            // https://developer.android.com/develop/ui/views/notifications/notification-permission
            MobileLogger.Instance.LogInfo($"{nameof(LoadingScreenViewModel)} at {nameof(InitalizeApplication)}: Requesting permissions.");

            // Set as the last step of the work dispatched to the main thread, after both
            // permission requests and push registration have finished.
            bool mainThreadPermissionRequestFinished = false;

            // Permission dialogs and push registration are dispatched to the main thread because
            // this method runs on a thread-pool thread when started by Initalize.
            await Application.Current.Dispatcher.DispatchAsync(async () =>
            {
                // The denial message key depends on the platform: one key on iOS, another on
                // Android, and null on any other platform.
                bool locationPermStatus = await _permissionManager.RequestPermissionIfNeeded<Permissions.LocationWhenInUse>(Device.RuntimePlatform == Device.iOS
                        ? "LocationPermissionDeniediOS"
                        : Device.RuntimePlatform == Device.Android
                            ? "LocationPermissionDeniedAndroid"
                            : null,
                    false);

                if (locationPermStatus)
                {
                    // The location lookup is not awaited. Startup continues while the fix is
                    // requested with best accuracy and a 20-second TimeSpan.
                    Resolver.Resolve<LocationManager>().GetCurrentLocationAsync(GeolocationAccuracy.Best, TimeSpan.FromSeconds(20));
                }

                MobileLogger.Instance.LogInfo($"{nameof(LoadingScreenViewModel)} at {nameof(InitalizeApplication)}: Registering for push notifications.");

                await DependencyService.Get<IPermissionManager>().RequestPermissionIfNeeded(CommonMobileEnumValues.RuntimePermissionType.NotificationPermission);
                await CrossFirebasePushNotification.Current.RegisterForPushNotificationsAsync();

                MobileLogger.Instance.LogInfo($"{nameof(LoadingScreenViewModel)} at {nameof(InitalizeApplication)}: Registering for push notifications finished.");

                mainThreadPermissionRequestFinished = true;
            });

            // Holds the rest of startup back, polling every 400 ms until the dispatched block has
            // set the flag, so the token logged below is read only after registration.
            while (!mainThreadPermissionRequestFinished)
            {
                await Task.Delay(400);
            }
            

            MobileLogger.Instance.LogInfo($"{nameof(LoadingScreenViewModel)} at {nameof(InitalizeApplication)}: Current FireBase Instance Token is: {CrossFirebasePushNotification.Current.Token}");

            #endregion FireBaseRegiser


            CurrentStatus = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ProgressSplashScreenObtainingClosestServer");

            if (token.IsCancellationRequested)
            {
                return;
            }

            MobileLogger.Instance.LogInfo($"{nameof(LoadingScreenViewModel)} at {nameof(InitalizeApplication)}: Getting and setting the current server");



            // Every later API call depends on the chosen server, so if no server can be determined
            // startup stops here and the user is offered a retry.
            if (await serverDistributorManager.GetAndSetCurrentServer() == false)
            {
                MobileLogger.Instance.LogInfo($"{nameof(LoadingScreenViewModel)} at {nameof(InitalizeApplication)}: Could not determinate the current server.");
                DisplayRetryConfirmer("ErrorMessageOnServerDistribution");

                return;
            }


            CurrentStatus = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ProgressSplashScreenObtainPreStartData");


            if (token.IsCancellationRequested)
            {
                return;
            }

            #region Loading PreStart Data
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(LoadingScreenViewModel)} at {nameof(InitalizeApplication)}: Getting the Prestart data");
                GetPreStartDataAPIResponse? preStartDataAPIResponse = await _customerApiService.GetPreStartData();


                // Both a null response and one with Success false take the retry path below.
                if (preStartDataAPIResponse != null && preStartDataAPIResponse.Success)
                {
                    MobileLogger.Instance.LogInfo($"{nameof(LoadingScreenViewModel)} at {nameof(InitalizeApplication)}: PreStartData got from server: {nameof(preStartDataAPIResponse.PrivacyPolicyUrl)}: {preStartDataAPIResponse.PrivacyPolicyUrl}, {nameof(preStartDataAPIResponse.TOSUrl)}: {preStartDataAPIResponse.TOSUrl}, {nameof(preStartDataAPIResponse.SMSCodeLength)}: {preStartDataAPIResponse.SMSCodeLength}, {nameof(preStartDataAPIResponse.SMSRegistrationCodeResendIntervalInSeconds)}: {preStartDataAPIResponse.SMSRegistrationCodeResendIntervalInSeconds}, {nameof(preStartDataAPIResponse.SimplePayLiveUpdateFailedMagicString)}: {preStartDataAPIResponse.SimplePayLiveUpdateFailedMagicString}, {nameof(preStartDataAPIResponse.SimplePayLiveUpdateSuccessMagicString)}: {preStartDataAPIResponse.SimplePayLiveUpdateSuccessMagicString}, {nameof(preStartDataAPIResponse.PhoneCountries)}: {preStartDataAPIResponse.PhoneCountries?.ToDebugString()}, {nameof(preStartDataAPIResponse.LegalInfomationUrl)}: {preStartDataAPIResponse.LegalInfomationUrl}, {nameof(preStartDataAPIResponse.JobsInfomationUrl)}: {preStartDataAPIResponse.JobsInfomationUrl}, {nameof(preStartDataAPIResponse.InfoForCompaniesUrl)}: {preStartDataAPIResponse.InfoForCompaniesUrl}, {nameof(preStartDataAPIResponse.LegalInfomationUrl)}: {preStartDataAPIResponse.LegalInfomationUrl}");

                    // The server-supplied URLs, SMS code settings, payment marker strings and
                    // phone country list are written to the preference cache on every successful
                    // start, replacing any earlier values.
                    _preferenceCache.PrivacyPolicyURL = preStartDataAPIResponse.PrivacyPolicyUrl;
                    _preferenceCache.TermsOfServiceURL = preStartDataAPIResponse.TOSUrl;
                    _preferenceCache.RegistrationSMSRegistrationCodeLength = preStartDataAPIResponse.SMSCodeLength;
                    _preferenceCache.RegistrationSMSResendIntervalInSeconds = preStartDataAPIResponse.SMSRegistrationCodeResendIntervalInSeconds;
                    _preferenceCache.SimplePayLiveUpdateTimeoutMagicString = preStartDataAPIResponse.SimplePayLiveUpdateFailedMagicString;
                    _preferenceCache.SimplePayLiveUpdateResultMagicString = preStartDataAPIResponse.SimplePayLiveUpdateSuccessMagicString;
                    _preferenceCache.RegistrationAvailablePhoneCountries = preStartDataAPIResponse.PhoneCountries;
                    _preferenceCache.LegalInformationURL = preStartDataAPIResponse.LegalInfomationUrl;
                    _preferenceCache.CompaniesInformationURL = preStartDataAPIResponse.InfoForCompaniesUrl;
                    _preferenceCache.FareInformationURL = preStartDataAPIResponse.FaresInfomationUrl;
                    _preferenceCache.JobOffersURL = preStartDataAPIResponse.JobsInfomationUrl;

                    // The minimum client version and this platform's download URL are passed to
                    // the version tracker. A false result ends startup with no retry dialog and no
                    // navigation, so the splash screen stays up.
                    if ((await Resolver.Resolve<IAppVersionTrackingManager>().CheckVersionIsHigherThanMinimumAsync(preStartDataAPIResponse.MinimumClientVersion, GetAppDownloadUrl(preStartDataAPIResponse))) == false)
                    {
                        MobileLogger.Instance.LogInfo($"{nameof(LoadingScreenViewModel)} at {nameof(InitalizeApplication)}: App version is outdated. Suspending startup.");
                        return;
                    }
                }
                else
                {
                    MobileLogger.Instance.LogInfo($"{nameof(LoadingScreenViewModel)} at {nameof(InitalizeApplication)}: The GetPreStartData API response was null or success false. apiResponse.ErrorMessage: {preStartDataAPIResponse?.ErrorMessage}");

                    DisplayRetryConfirmer("ErrorMessageOnGetPreStartData");
                    return;
                }
            }
            catch (AppUpdateFailedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, $"{nameof(LoadingScreenViewModel)} at {nameof(InitalizeApplication)}: Exception occured on getting PreStartData.");

                DisplayRetryConfirmer("ErrorMessageOnGetPreStartData");
                return;
            }
            #endregion Loading PreStart Data



            CurrentStatus = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ProgressSplashScreenFinishedLoading");
            

            // Routes by stored state. A CustomerID below 1 together with a saved registration
            // checkpoint is treated as a deleted profile. For example, ID 0 with a checkpoint
            // takes this branch. ID 0 with no checkpoint, or ID 7 with a checkpoint, takes the
            // next branch. Only ID 7 with no checkpoint goes on to log in.
            if (_preferenceCache.CustomerID<1 && _preferenceCache.RegistrationCheckPoint != null)
            {
                MobileLogger.Instance.LogInfo($"{nameof(LoadingScreenViewModel)} at {nameof(InitalizeApplication)}: The preferenceCache does not contained valid CustomerId and has saved registration checkpoint. CustomerID: {_preferenceCache.CustomerID}, RegistrationCheckPoint: {_preferenceCache.RegistrationCheckPoint?.ToDebugString()}");
               
                // Log sending is switched on for the registration flows. It is switched off again
                // only on the path to the main screen in OnCustomerLoggedIn.
                LogSenderTask.IsLogSendingEnabled = true;


                DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("DeletedProfileRegistrationTitle"), 
                                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("DeletedProfileRegistrationBody"), 
                                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("DeletedProfileRegistrationReRegisterButton"));

                // The wipe is awaited before navigating, so registration starts without the stored
                // checkpoint or customer data.
                await ApplicationLogic.WipeDataFromPhone();
                Navigation.PushToRoot<RegistrationViewModel>((vm, v) =>
                {
                    vm.InitializeWithoutRegistrationCheckpointAsync();
                }, null);
                return;
            }
            else if (_preferenceCache.CustomerID<1 || _preferenceCache.RegistrationCheckPoint != null)
            {
                MobileLogger.Instance.LogInfo($"{nameof(LoadingScreenViewModel)} at {nameof(InitalizeApplication)}: The preferenceCache does not contained valid CustomerId, or the registrationCheckpoint was not null. CustomerID: {_preferenceCache.CustomerID}, RegistrationCheckPoint: {_preferenceCache.RegistrationCheckPoint?.ToDebugString()}");

                LogSenderTask.IsLogSendingEnabled = true;

                // Passes true to the registration screen's InitalizeAsync, while the
                // deleted-profile branch above uses InitializeWithoutRegistrationCheckpointAsync.
                Navigation.PushToRoot<RegistrationViewModel>((vm, v) =>
                {
                    vm.InitalizeAsync(true);
                }, null);
                return;
            }
            else
            {
                MobileLogger.Instance.LogInfo($"{nameof(LoadingScreenViewModel)} at {nameof(InitalizeApplication)}: Does not need to register, logging in customer with ID: {_preferenceCache.CustomerID}. Username: {_preferenceCache.UserName}");


                CurrentStatus = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ProgressSplashScreenCheckingUserAccount");

                try
                {
                    MobileLogger.Instance.LogInfo($"{nameof(LoadingScreenViewModel)} at {nameof(InitalizeApplication)}: Checking user's account state. Username: {_preferenceCache.UserName}");
                    // Checks the stored user name's account on the server before logging in, so a
                    // missing account is found before login is attempted.
                    PollLoginStateAPIResponse checkLoginStatusResponse = await _customerApiService.PollLoginState(_preferenceCache.UserName);

                    if (await APIResponseHandler.HandleApiResponse(checkLoginStatusResponse))
                    {
                        // A null IsUnderConfirmation in a successful response is treated as a lost
                        // account. Local data is wiped and registration starts again without a
                        // checkpoint. Any non-null value, true or false, counts as a usable
                        // account.
                        if (checkLoginStatusResponse.IsUnderConfirmation == null)
                        {
                           
                            DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LoadingNotMeOrLostAccountTitle"),
                                                            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LoadingNotMeOrLostAccountContent"),
                                                            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LoadingNotMeOrLostAccountReRegisterButton"));
                            MobileLogger.Instance.LogInfo($"{nameof(LoadingScreenViewModel)} at {nameof(InitalizeApplication)}: The user's account may not found. IsUnderConfirmation was null.");


                            LogSenderTask.IsLogSendingEnabled = true;


                            await ApplicationLogic.WipeDataFromPhone();
                            Navigation.PushToRoot<RegistrationViewModel>((vm, v) =>
                            {
                                vm.InitializeWithoutRegistrationCheckpointAsync();
                            }, null);

                            return;
                        }
                        else
                        {
                            MobileLogger.Instance.LogInfo($"{nameof(LoadingScreenViewModel)} at {nameof(InitalizeApplication)}: The user's account is live, and can be used. {nameof(checkLoginStatusResponse.IsUnderConfirmation)}: {checkLoginStatusResponse.IsUnderConfirmation}");
                        }
                    }
                    else
                    {
                        // An unsuccessful response is raised as an exception so the catch below
                        // shows the login-state retry dialog, the same as a network failure would.
                        throw new Exception($"API call was not success");
                    }
                }
                catch (Exception ex)
                {
                    MobileLogger.Instance.LogException(ex, $"{nameof(LoadingScreenViewModel)} at {nameof(InitalizeApplication)}: Exception occured on checking login state.");

                    DisplayRetryConfirmer("ErrorOnCheckLoginState");
                    return;
                }


                CurrentStatus = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ProgressSplashScreenLoggingIn");


                // Handlers are subscribed just before login, and whichever event fires first
                // unsubscribes all three. Any earlier subscriptions are removed first, which keeps
                // a retried startup from stacking duplicate handlers on the shared LoginManager.
                LoginManager.InstanceInIOCContainer.OnCustomerLoggedIn -= OnCustomerLoggedIn;
                LoginManager.InstanceInIOCContainer.OnActiveTermsAndConditionsLoadFailed -= OnActiveTermsAndConditionsLoadFailed;
                LoginManager.InstanceInIOCContainer.OnNewRegistrationNeeded -= OnNewRegistrationNeeded;
                LoginManager.InstanceInIOCContainer.OnCustomerLoggedIn += OnCustomerLoggedIn;
                LoginManager.InstanceInIOCContainer.OnActiveTermsAndConditionsLoadFailed += OnActiveTermsAndConditionsLoadFailed;
                LoginManager.InstanceInIOCContainer.OnNewRegistrationNeeded += OnNewRegistrationNeeded;
                // Login continues in the event handlers: OnCustomerLoggedIn,
                // OnActiveTermsAndConditionsLoadFailed or OnNewRegistrationNeeded. This method
                // returns after the call and navigates nowhere itself on this path.
                await LoginManager.InstanceInIOCContainer.LoginCustomerAsync();
            }


        }
        catch (AppUpdateFailedException)
        {
            // Because this method is async void, the rethrown exception reaches no caller and goes
            // to the unhandled-exception path instead of the retry dialog.
            throw;
        }
        catch (Exception ex)
        {
            // Catches any failure not handled by the inner blocks, such as in the permission or
            // push registration phase, and offers a retry with the pre-start data error text.
            MobileLogger.Instance.LogException(ex, $"{nameof(LoadingScreenViewModel)} at {nameof(Initalize)}: May could not start InitalizeApplication, exception occured");
            DisplayRetryConfirmer("ErrorMessageOnGetPreStartData");
        }
    }

    /// <summary>
    /// Only detaches the three login handlers, so a later login attempt does not fire this view
    /// model's handlers; nothing else is done here.
    /// </summary>
    private void OnNewRegistrationNeeded(object? sender, EventArgs e)
    {
        LoginManager.InstanceInIOCContainer.OnCustomerLoggedIn -= OnCustomerLoggedIn;
        LoginManager.InstanceInIOCContainer.OnActiveTermsAndConditionsLoadFailed -= OnActiveTermsAndConditionsLoadFailed;
        LoginManager.InstanceInIOCContainer.OnNewRegistrationNeeded -= OnNewRegistrationNeeded;
    }

    /// <summary>
    /// Picks the store download URL for the version check from the pre-start response. Platforms
    /// other than Android and iOS are logged and get null.
    /// </summary>
    private string? GetAppDownloadUrl(GetPreStartDataAPIResponse preStartData)
    {
        if (Device.RuntimePlatform == Device.Android)
        {
            return preStartData.AndroidAppDownloadUrl;
        }
        else if (Device.RuntimePlatform == Device.iOS)
        {
            return preStartData.IosAppDownloadUrl;
        }
        else
        {
            MobileLogger.Instance.LogInfo($"{nameof(LoadingScreenViewModel)} at {nameof(GetAppDownloadUrl)}: The current runtime platform is not supported. RuntimePlatform={DeviceInfo.Platform}");
            return null;
        }
    }

    /// <summary>
    /// Detaches the login handlers and clears the stored user information and refresh token. On iOS
    /// the startup sequence then runs again directly on the calling thread with the same token. On
    /// Android the app exits. Any other platform gets a NotSupportedException.
    /// </summary>
    private void OnActiveTermsAndConditionsLoadFailed(object? sender, EventArgs e)
    {
        LoginManager.InstanceInIOCContainer.OnActiveTermsAndConditionsLoadFailed -= OnActiveTermsAndConditionsLoadFailed;
        LoginManager.InstanceInIOCContainer.OnCustomerLoggedIn -= OnCustomerLoggedIn;
        LoginManager.InstanceInIOCContainer.OnNewRegistrationNeeded -= OnNewRegistrationNeeded;

        _preferenceCache.ClearUserInformation();
        _preferenceCache.CurrentBearerRefreshToken = null;

        if (Device.RuntimePlatform == Device.iOS) { InitalizeApplication(_cts.Token); }
        else if (Device.RuntimePlatform == Device.Android) { Resolver.Resolve<DeviceManager>().ExitApplication(); }
        else { throw new NotSupportedException("Not supported platform"); }
    }

    /// <summary>
    /// Runs once per login because it detaches all three handlers first. After setup it asks for
    /// the customer's rides. It opens the ride tracker only for a single ride in Ordering, OnWay or
    /// OnSpot state, and otherwise opens the main screen. A failure here shows the ride retry
    /// dialog.
    /// </summary>
    private async void OnCustomerLoggedIn(object? sender, EventArgs e)
    {
        try
        {

            LoginManager.InstanceInIOCContainer.OnActiveTermsAndConditionsLoadFailed -= OnActiveTermsAndConditionsLoadFailed;
            LoginManager.InstanceInIOCContainer.OnCustomerLoggedIn -= OnCustomerLoggedIn;
            LoginManager.InstanceInIOCContainer.OnNewRegistrationNeeded -= OnNewRegistrationNeeded;

            // Marks the app as loaded and starts push handling and rating sending before the ride
            // check, so both are already running when the ride check fails and the retry dialog is
            // shown.
            ApplicationLifeCycleManager.IsAppLoaded = true;
            _pushNotificationManager.Initalize();
            Resolver.Resolve<RatingSenderTask>().Initialize();

            CurrentStatus = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ProgressSplashScreenGettingRideInfo");


            // Passing null requests ride info without a specific ride ID.
            GetRideInfoAPIResponse currentRideResponses = await _customerOrderApiService.GetRideInfos(null);
           
            // If HandleApiResponse returns false, or IsInRide is false, no exception is raised and
            // control falls through to the main screen navigation at the end.
            if (await APIResponseHandler.HandleApiResponse(currentRideResponses))
            {
                if (currentRideResponses.IsInRide)
                {
                    MobileLogger.Instance.LogInfo($"The server reported the client is in ride");

                    // The null-conditional makes a null RidesMinimal fail this test. The case is
                    // then reported by the else branch as no ride object.
                    if (currentRideResponses.RidesMinimal?.Count == 1)
                    {
                        CustomerRideStateMinimal ride = currentRideResponses.RidesMinimal.First();

                        
                        MobileLogger.Instance.LogInfo($"Server sent back 1 Ride object: {ride.ToDebugString()}");

                        #region Verify the correct ride state
                        // Only the three active states keep the user on the ride tracker. Any
                        // other state is logged and the break leads on to the main screen.
                        switch (ride.RideState)
                        {
                            case RideStateDTO.Ordering:
                            case RideStateDTO.OnWay:
                            case RideStateDTO.OnSpot:
                                {
                                    LogSenderTask.IsLogSendingEnabled = true;
                                    Navigation.PushToRoot<OrderProcessTrackerViewModel>((viewmodel, view) =>
                                    {
                                        viewmodel.InitializeAsync(ride.Id);
                                    }, null);
                                    return;
                                }
                            default:
                                {
                                    MobileLogger.Instance.LogInfo($"{nameof(LoadingScreenViewModel)} at {nameof(InitalizeApplication)}: The ride {ride.Id} is in {ride.RideState} state, user will be redirected to the mainscreen.");
                                    break;
                                }
                        }
                        #endregion Verify the correct ride state

                    }
                    else
                    {
                        // With IsInRide true, an empty or null list gives the no-ride error, and
                        // any other count, for example 2, gives the too-many error. Both are
                        // caught below and shown as the in-progress rides retry dialog.
                        if (currentRideResponses.RidesMinimal == null || currentRideResponses.RidesMinimal.Count == 0)
                        {
                            throw new Exception($"{nameof(LoadingScreenViewModel)} at {nameof(InitalizeApplication)}: The server reported the client is in ride, but does not send any Ride obj.");
                 
                        }
                      
                        throw new Exception($"{nameof(LoadingScreenViewModel)} at {nameof(InitalizeApplication)}: The server sent back too many ({currentRideResponses.RidesMinimal.Count} pcs) ride object.");
                        
                    }
                }
            }
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(LoadingScreenViewModel)} at {nameof(InitalizeApplication)}: Exception occured on getting rides in progress.");

            DisplayRetryConfirmer("ErrorMessageOnGetInProgressRides");
            return;
        }


        CurrentStatus = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ProgressSplashScreenFinito");
        // Log sending, switched on by the registration and ride tracker paths, is turned off only
        // on this normal path to the main screen.
        LogSenderTask.IsLogSendingEnabled = false;
        Navigation.PushToRoot<MainScreenViewModel>((viewmodel, view) =>
        {
            viewmodel.InitializeWithGpsCorrection();
        }, null);
    }


    /// <summary>
    /// Shows the error dialog from a thread-pool task, so the calling startup method can return at
    /// once. On iOS the dialog has only a retry button and always reruns startup. On other
    /// platforms Yes reruns startup and No exits the app. Retries reuse the instance token, so
    /// after super admin mode has cancelled it a retry returns at its first check.
    /// </summary>
    private void DisplayRetryConfirmer(string errorContentKey)
    {
        Task.Run(async () =>
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                // The iOS alert is awaited so the rerun starts only after the user has dismissed
                // it.
                await DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorOnLoadingScreenLoad"),
                                                      TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(errorContentKey),
                                                      TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorOnLoadingScreenLoadRetryLoading"));

                InitalizeApplication(_cts.Token);
            }
            else if (await DialogHelper.DisplayYesNoDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorOnLoadingScreenLoad"),
                                                      TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(errorContentKey),
                                                      TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorOnLoadingScreenLoadRetryLoading"),
                                                      TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("Exit")))
            {
                
                InitalizeApplication(_cts.Token);
            }
            else
            {
                Resolver.Resolve<DeviceManager>().ExitApplication();
            }


        });
    }

    #region Properties

    /// <summary>
    /// Holds the translated progress text for the current stage. It is set from both the background
    /// startup run and the login event handlers, and change notification goes through the base
    /// class SetProperty.
    /// </summary>
    private string _currentStatus;
    public string CurrentStatus
    {
        get { return _currentStatus; }
        set { SetProperty(ref _currentStatus, value); }
    }

    private string _versionString;
    public string VersionString
    {
        get { return _versionString; }
        set { SetProperty(ref _versionString, value); }
    }

    private string _url;
    /// <summary>
    /// Shows the overridden distributor address or the default one, set once in the constructor.
    /// </summary>
    public string URL
    {
        get { return _url; }
        set { SetProperty(ref _url, value); }
    }



    #endregion Properties
}
