using System.CodeDom.Compiler;
using QuateRen.PelraNex.Mobile.Common.Cache;
using QuateRen.PelraNex.Mobile.Common.Chat;
using QuateRen.PelraNex.Mobile.Common.Communication;
using QuateRen.PelraNex.Mobile.Common.Constans;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Entities.PushNotification;
using QuateRen.PelraNex.Mobile.Common.Factory;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Providers;
using QuateRen.PelraNex.Mobile.Common.Tasks;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels.TermsAndConditions;
using QuateRen.PelraNex.Mobile.Common.Views.Popups;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.Mobile.PassengerApp.Views;
using QuateRen.PelraNex.Mobile.Common.Proxy;
using Plugin.FirebasePushNotifications;
using Plugin.FirebasePushNotifications.Model;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;
using QuateRen.PelraNex.Mobile.PassengerApp.Providers;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using Mopups.Pages;
using Mopups.Services;
using QuateRen.PelraNex.Mobile.PassengerApp.Resources;
using QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Services;
using QuateRen.PelraNex.Mobile.PassengerApp.Tasks;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Helpers;
using QuateRen.PelraNex.Mobile.PassengerApp.Platforms.Android.Services;
using QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Factory;
using QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Managers;
using QuateRen.PelraNex.Mobile.Common.Auditor;
using QuateRen.PelraNex.Mobile.Common.Services;
using QuateRen.PelraNex.Mobile.Common.Resources.Styles;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.Mobile.PassengerApp;

public partial class App : Application
{
    private PassengerPushNotificationManager _passengerPushNotificationManager;
    private readonly object _bearerTokenExpiredLock;
    private bool _isHandlingExpiredBearingToken;
    private ErrorPopup _noInternetPopup;
    
    public App()
	{
        InitializeComponent();

        // The constructor can run again while the process is alive. This static flag chooses
        // between a full start-up and restoring the saved root page without rebuilding services.
        if (!ApplicationLifeCycleManager.IsAppInitialized)
        {
            _bearerTokenExpiredLock = new object();
            _isHandlingExpiredBearingToken = false;
            
            IFirebasePushNotification pushNotification = CrossFirebasePushNotification.Current;

            //Build IOC container before any other call!
            BuildIOC();

            //Initalizing local log database manager and deletes all logs older than one month
            LocalDatabaseManager.LoggingDatabase.Initalize();
            // The cut-off is the current time minus the keep interval. For example, with a 30 day
            // interval, a run on the 31st removes everything logged before the 1st.
            LocalDatabaseManager.LoggingDatabase.DeleteLogsOlderThan(DateTime.Now - CommonMobileConstans.MaximumLogKeepInterval);

            // Initalizes the local database ( creates it if it does not exist, and creates the tables for it if they do not exist )!
            PassengerLocalDatabaseManager.PassengerLocalDatabase.Initalize();

            //Initalizing audit log database manager
            AuditLogDatabaseManager.AuditLogDatabase.Initalize();

            // This guard stops the poll factory from being initialised a second time if it was
            // already set up.
            if (!PollFactory.Initalized)
            {
                PollFactory.Initalize();
            }

            // Views must be registered before the loading page below is created through
            // ViewFactory.
            RegisterViews();
            InitalizeCustomApplicationComponents();

            //Initalize common app version tracking manager
            Common.IOC.Resolver.Resolve<IAppVersionTrackingManager>().Initalize();

            // The handler is attached only on the first start, so it is added once per process
            // rather than once per constructor run.
            AppDomain.CurrentDomain.UnhandledException += CommonRuntimeErrorHandler.OnUnhandledExceptionOccured;

            // The flag is set only after every service, database and view registration above has
            // run. Any later constructor run then takes the restore branch.
            ApplicationLifeCycleManager.IsAppInitialized = true;

            //Create loading screen page for requests
            MainPage = ViewFactory.CreatePage<LoadingScreenViewModel, LoadingScreenView>(false, (vm, v) => vm.Initalize());

            // The loading page is recorded as the root so the navigation state can later hand it
            // back as RootPage when the app is restored.
            ViewModelNavigation.SetLastNavigatedRootPage(MainPage);

            // The push handlers are attached only on the first start, so they are added once per
            // process rather than once per constructor run.
            SubscribeToNotifications();
        }
        else //App has been initiazed.
        {
            SavedViewModelNavigationState vmState = ViewModelNavigation.SavedViewModelNavigationState;

            // BuildIOC is not run on this path, so the manager comes from the container filled on
            // the first start. The push notification handlers of this instance need this field set.
            _passengerPushNotificationManager = Resolver.Resolve<PassengerPushNotificationManager>();

            MainPage = vmState.RootPage;
            vmState.RootViewModel?.Subscribe();
            OnResume(); //Manually invoking OnResume because it is only called when the app is really in the background and gets to foreground. 
        }

        // The flag is reset on every construction, whether the start is fresh or restored.
        ApplicationLifeCycleManager.IsApplicationTerminated = false;
    }

    /// <summary>
    /// Method that subscribes to push notifications from platform specific push notification SDKs.
    /// </summary>
    /// <exception cref="Exception">Unknown device platform.</exception>
    private void SubscribeToNotifications()
    {
        //IOS
        if (DeviceInfo.Platform == DevicePlatform.iOS)
        {
            IFirebasePushNotification pushNotification = CrossFirebasePushNotification.Current;

            //Currently to handle push notifications the NuGet plugin is used!
            pushNotification.NotificationReceived += OnPushNotificationReceivedFromCrossGeeksPlugin;
            pushNotification.NotificationOpened += OnPushNotificationOpenedFromCrossGeeksPlugin;
        }
        //Android
        else if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            // The proxy comes from DependencyService, which is separate from the Resolver
            // container built in BuildIOC.
            IDigiTaxiFirebaseCloudMessagingProxy digiTaxiFirebaseCloudMessagingProxy = DependencyService.Resolve<IDigiTaxiFirebaseCloudMessagingProxy>();

            //Currently a custom build Firebase Cloud Messaging SDK is used!
            digiTaxiFirebaseCloudMessagingProxy.OnNotificationOpened += _passengerPushNotificationManager.OnNotificationOpened;
            digiTaxiFirebaseCloudMessagingProxy.OnNotificationReceived += _passengerPushNotificationManager.OnNotificationReceived;
        }
        else
        {
            // Any platform other than iOS or Android throws here and aborts app construction.
            throw new Exception("Unknown device runtimeplatform: " + DeviceInfo.Current.Platform);
        }
    }

    /// <summary>
    /// Method that handles opened push notifications from the NuGet pushnotitication plugin, and pass it to custom push notification logic.
    /// </summary>
    private void OnPushNotificationOpenedFromCrossGeeksPlugin(object sender, FirebasePushNotificationDataEventArgs e)
    {
        // Plugin event data is passed through the proxy so that iOS notifications reach the same
        // manager logic that Android uses.
        CrossGeeksPushNotifToCustomPushNotifLogicProxy.ProxyOpenedEvent(_passengerPushNotificationManager, e);
    }

    /// <summary>
    /// Method that handles received push notifications from the NuGet pushnotitication plugin, and pass it to custom push notification logic.
    /// </summary>
    private void OnPushNotificationReceivedFromCrossGeeksPlugin(object sender, FirebasePushNotificationDataEventArgs e)
    {
        CrossGeeksPushNotifToCustomPushNotifLogicProxy.ProxyReceivedEvent(_passengerPushNotificationManager, e);
    }

    /// <summary>
    /// Method that deals with custom application components.
    /// </summary>
    public void InitalizeCustomApplicationComponents()
	{
        // Initalizes the translationmanger!
        Resolver.Resolve<TranslationManager>().InitalizeMultilanguage();

        // Initalizes the log sender task
        LogSenderTask.Initalize(ClientApplicationType.OrderApp);
        // The sender task is initialised here, but it sends nothing until the flag is set back to
        // true elsewhere.
        LogSenderTask.IsLogSendingEnabled = false;

        new AuditLogSenderTask().Start();
    }

    /// <summary>
    /// Method that deals with IOC container generation.
    /// </summary>
    private void BuildIOC()
    {
        //Create local container
        SimpleContainer dependencyContainer = new SimpleContainer();

        //Register this container first, so it can be resolved anytime
        dependencyContainer.Register<IDependencyContainer>(dependencyContainer);

        //Create Resolver and register the container
        Resolver.SetResolver(dependencyContainer.GetResolver());

        // Create preference service
        PassengerAppPreferenceCache preferenceCache = new PassengerAppPreferenceCache();

        // The same cache instance is registered under its own type and under PreferenceCacheBase,
        // so both resolve to one shared object.
        dependencyContainer.RegisterSingle(preferenceCache);
        dependencyContainer.RegisterSingle<PreferenceCacheBase>(preferenceCache);
        dependencyContainer.RegisterSingle<IDeviceLocalization>(new QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Services.DeviceLocalization());

        // Register all platform specific registers
        TranslationManager translationManager = new TranslationManager(PassengerAppTranslationResources.ResourceManager, preferenceCache);
        // The translation manager is registered early because the outage popup and the fatal error
        // dialog both read their texts through it.
        dependencyContainer.RegisterSingle<TranslationManager>(translationManager);

        // Shows the notifications that are sent from the bus server
        NotificationDisplayer notificationDisplayer = new NotificationDisplayer(GetType());
        dependencyContainer.RegisterSingle<INotificationDisplayer>(notificationDisplayer);

        // Manages the installed/updated versions and provides functions about it!
        dependencyContainer.RegisterSingle<IAppVersionTrackingManager>(new PassengerAppVersionTrackingManager());

        // Register a ViewRenderingState to pass between PollFactory and OrderProcessTrackerViewModel
        dependencyContainer.RegisterSingle(new ViewRenderingState());

        // Initalize the AppVersionTrackingManager with versions
        Resolver.Resolve<IAppVersionTrackingManager>().Initalize();

        // Dependency services
        DependencyService.Register<IPhotoPickerService, PhotoPickerService>();
        DependencyService.Register<IPlatformSpecificFunctions, PlatformSpecificFunctionsAndroid>();
        DependencyService.Register<IFirebaseAnalytics, FirebaseAnalyticsAndroid>();
        DependencyService.Register<IHttpClientFactory, HttpClientFactory>();
        DependencyService.Register<IPermissionManager, PermissionManagerAndroid>();
        DependencyService.Register<IToastDisplayer, ToastDisplayer>();

        // Firebase initalization

        DigiTaxiFirebaseCloudMessagingManager.Instance.Initalize(Platform.CurrentActivity, MainActivity.GetNotificationChannelDescriptors());

        // Register common servies and managers
        IDependencyContainer container = Resolver.Resolve<IDependencyContainer>();

        container.RegisterSingle(new RuntimeCache());
        container.RegisterSingle<INavigationService>(new NavigationService());
        container.RegisterSingle(new DeviceManager());
        container.RegisterSingle(new PermissionPluginManager());

        ConnectionManager connectionManager = new ConnectionManager();

        // The handlers are attached before registration, so the outage and recovery events reach
        // the popup logic no matter who resolves the manager.
        connectionManager.InternetAccessDisabled += ConnectionManager_InternetAccessDisabled;
        connectionManager.InternetAccessEnabled += ConnectionManager_InternetAccessIsBack;

        container.RegisterSingle(connectionManager);

        LocationManager locationManager = new LocationManager();

        container.RegisterSingle(locationManager);

       
        // Passenger app managers and services

        container.RegisterSingle<INoticeHelper>(new NoticeHelper());

        // API Services

        RegisterApiService(container, new TechnicalAPIService("/api/Technical/", preferenceCache));
        RegisterApiService(container, new CustomerAPIService("/api/Customer/", preferenceCache));
        RegisterApiService(container, new CustomerOrderAPIService("/api/CustomerOrder/", preferenceCache));
        RegisterApiService(container, new MapAPIService("/api/Map/", preferenceCache));
        RegisterApiService(container, new PaymentAPIService("/api/Payment/", preferenceCache));

        // Managers

        // The real time communication mechanism
        container.RegisterSingle(new SignalRCommunicator());
        container.RegisterSingle(new PassengerSingalRManager());

        // This resolves TechnicalAPIService from the container. The TechnicalAPIService
        // registration above must therefore stay before this call.
        container.RegisterSingle(
            new ServerDistributorManager(
                preferenceCache,
                Resolver.Resolve<TechnicalAPIService>(),
                locationManager)
        );

        container.RegisterSingle(new LoginManager(preferenceCache));

        // Initalizes the Passenger Push Notification Manager!
        _passengerPushNotificationManager = new PassengerPushNotificationManager();

        // The field is assigned here so that on a first start SubscribeToNotifications has a
        // non-null manager to attach to.
        container.RegisterSingle(_passengerPushNotificationManager);
        container.RegisterSingle(new BadgeManager());

        container.RegisterSingle(new ChatMessageStorageManager());
        container.RegisterSingle<IAppVersionTrackingManager>(new PassengerAppVersionTrackingManager());

        // Login information provider

        container.RegisterSingle<ILoginInfoProvider>(new PassengerLoginInfoProvider());

        //Audit log related classes
        container.RegisterSingle<IAuditLogIdentifierProvider>(new AuditLogIdentifierProvider());
        container.RegisterSingle<IAuditLogger>(new LocalDatabaseAuditLogger());
        // The audit logger writes to the local audit database initialised in the constructor after
        // BuildIOC returns.
        container.RegisterSingle<ViewModelAuditor>(new ViewModelAuditor());

        //Tasks!
        container.RegisterSingle(new RatingSenderTask(new DelayConfiguration()));
    }

    /// <summary>
    /// Method that registers a service instance that will be API service and can throw an event too.
    /// </summary>
    private void RegisterApiService<T>(IDependencyContainer dependencyContainer, T apiService) where T : ApiBase
    {
        //Keep the api base
        apiService.BearerTokenRefreshFailed += ApiService_BearerTokenRefreshFailed;

        //Register the singleton instance in the IoC container for further use.
        dependencyContainer.RegisterSingle(apiService);
    }

    /// <summary>
    /// Event that gets thrown when bearer token refresh failed in APIBase class.
    /// </summary>
    private void ApiService_BearerTokenRefreshFailed(object sender, EventArgs e)
    {
        /*
         * IMPORTANT!
         * I set a bool to signal wether the 'fatal' error box appeared, cause if more than one thread that was using APIBase,
         * then both would show 'fatal error' using these... don't let this happen!
         */
        MobileLogger.Instance.LogError("App at ApiService_BearerTokenRefreshFailed: Bearer token refresh failed.");

        bool isShowing;

        // The flag is read and set in one locked step. When several API clients report a failed
        // refresh at the same moment, only the first caller goes on to start the login, and the
        // rest only log the error.
        lock (_bearerTokenExpiredLock)
        {
            isShowing = _isHandlingExpiredBearingToken;

            if (!isShowing)
            {
                _isHandlingExpiredBearingToken = true;
            }
        }

        if (!isShowing)
        {
            try
            {
                // Close keyboards, so it not interrups/overwrites the login alert!
                IPlatformSpecificFunctions platformFunctions = DependencyService.Get<IPlatformSpecificFunctions>();

                platformFunctions.CloseSoftKeyboard();

                //Login customer can be in procces => will show an alert
                Current.Dispatcher.Dispatch(async () => await LoginManager.InstanceInIOCContainer.LoginCustomerAsync());
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, "Logging in customer failed.");

                TranslationManager translator = TranslationManager.InstanceInIOCContainer;

                DialogHelper.DisplayExitConfirmerAndExit(translator.GetTranslationByKeyForCurrentCulture("FatalError_Header"),
                    translator.GetTranslationByKeyForCurrentCulture("FatalError_Body"));
            }
            finally
            {
                // Clearing the flag lets a later refresh failure start this handling again. It is
                // cleared as soon as the login has been queued or the exit dialog shown, not when
                // the login completes.
                _isHandlingExpiredBearingToken = false;
            }
        }
    }

    /// <summary>
    /// Method that handles the InternetAccessIsBack event and deals with page pushing/removing
    /// </summary>
    private void ConnectionManager_InternetAccessIsBack()
    {
        try
        {
            // Removing the popup is a UI operation, so it is queued on the main thread, just as
            // the push is.
            Current.Dispatcher.Dispatch(async () =>
            {
                try
                {
                    //Clear error page if it is there
                    if (_noInternetPopup != null)
                    {
                        await MopupService.Instance.RemovePageAsync(_noInternetPopup);

                        // Resetting the field lets the next outage push a fresh popup.
                        _noInternetPopup = null;
                    }
                }
                catch (Exception ex)
                {
                    MobileLogger.Instance.LogException(ex, "App at ConnectionManager_InternetAccessIsBack: Exception occured in UI thread block.");
                }
            });
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, "App at ConnectionManager_InternetAccessIsBack: Exception occured.");
        }
    }

    private void ConnectionManager_InternetAccessDisabled()
    {
        try
        {
            //It is important to push the error page to the main thread (the main thread executes UI operations)!
            Current.Dispatcher.Dispatch(async () =>
            {
                try
                {
                    //If is not null => the error page is already present
                    if (_noInternetPopup is null)
                    {
                        //Create error page that will be shown to the user when network is unavalible
                        _noInternetPopup = new ErrorPopup(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("TitleTurnedOffService"),
                                                                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("AutoStepBackAfterTurningOnService"));

                        await MopupService.Instance.PushAsync(_noInternetPopup);
                    }
                }
                catch (Exception ex)
                {
                    MobileLogger.Instance.LogException(ex, "App at ConnectionManager_InternetAccessDisabled: Exception occured in UI thread block.");
                }
            });
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, "App at ConnectionManager_InternetAccessDisabled: Exception occured.");
        }
    }

    /// <summary>
    /// Registers app Passenger views + ViewModel, for view factory
    /// </summary>
    private void RegisterViews()
    {
        // Each view is registered together with its view model, so ViewFactory can build the pair
        // for navigation.
        ViewFactory.Register<TermsAndConditionsView, TermsAndConditionsViewModel>();
        ViewFactory.Register<SimplePayCardAddView, SimplePayCardAddViewModel>();

        ViewFactory.Register<RegistrationView, RegistrationViewModel>();
        ViewFactory.Register<MainScreenView, MainScreenViewModel>();
        ViewFactory.Register<LoadingScreenView, LoadingScreenViewModel>();
        ViewFactory.Register<RoutePlannerView, RoutePlannerViewModel>();
        ViewFactory.Register<AddressSelectorView, AddressSelectorViewModel>();
        ViewFactory.Register<OrderProcessTrackerView, OrderProcessTrackerViewModel>();
        ViewFactory.Register<PreviousRidesList, PreviousRidesListViewModel>();
        ViewFactory.Register<PreviousRideDetailView, PreviousRideDetailViewModel>();
        ViewFactory.Register<PromotionsView, PromotionsViewModel>();
        ViewFactory.Register<PromotionShareCodeView, PromotionShareCodeViewModel>();
        ViewFactory.Register<AutoCompleteSelectorView, AutoCompleteSelectorViewModel>();
        ViewFactory.Register<PendingPaymentsView, PendingPaymentsViewModel>();
        ViewFactory.Register< SharePaymentView, SharePaymentViewModel>();
        ViewFactory.Register<ModifyFareView, ModifyFareViewModel>();
        ViewFactory.Register<FinancesView, FinancesViewModel>();
        ViewFactory.Register<EditPaymentModeView, EditPaymentModeViewModel>();
        ViewFactory.Register<EditB2BPaymentModeView, EditB2BPaymentModeViewModel>();
        ViewFactory.Register<IncomingRideShareDetailView, IncomingRideShareDetailViewModel>();
        ViewFactory.Register<FavouriteAddressManagerView, FavouriteAddressManagerViewModel>();
        ViewFactory.Register<FavouritePlaceEditorView, FavouritePlaceEditorViewModel>();
        ViewFactory.Register<ProfilePageView, ProfilePageViewModel>();
        ViewFactory.Register<HelpView, HelpViewModel>();
        ViewFactory.Register<InvoiceDetailEditorView, InvoiceDetailEditorViewModel>();
        ViewFactory.Register<LostLuggageChatView, LostLuggageViewModel>();
        ViewFactory.Register<SettingsView, SettingsViewModel>();
        ViewFactory.Register<InRideChatView, InRideChatViewModel>();
        ViewFactory.Register<Common.Views.DeviceAdministratorView, Common.ViewModels.DeviceAdministratorViewModel>();
        ViewFactory.Register<CostCenterChooserView, Common.ViewModels.CostCenterChooserViewModel>();
        ViewFactory.Register<PreorderEditorView, PreorderEditorViewModel>();
        ViewFactory.Register<PreorderListView, PreorderListViewModel>();
    }

    protected override void OnStart()
    {
        // Resetting session start time!
        ApplicationLifeCycleManager.OnApplicationStarted();
    }

    protected override void OnSleep()
    {
        // The background event fires before the resubscription below, so listeners run before the
        // handlers change.
        ApplicationLifeCycleManager.FireApplicationSentToBackgroundEvent();
        MobileLogger.Instance.LogInfo("App at OnSleep: Application sleeping.");

        //Resubscription
        CrossFirebasePushNotification.Current.NotificationReceived += OnPushNotificationReceivedFromCrossGeeksPlugin;
        CrossFirebasePushNotification.Current.NotificationOpened += OnPushNotificationOpenedFromCrossGeeksPlugin;
    }

    protected override void OnResume()
    {
        // The resume event fires before the handlers are removed. Because the constructor calls
        // this method directly on a restore, this also runs during reconstruction.
        ApplicationLifeCycleManager.FireApplicationResumedEvent();
        MobileLogger.Instance.LogInfo("App at OnResume: Application resuming.");

        //Unsubscription
        CrossFirebasePushNotification.Current.NotificationReceived -= OnPushNotificationReceivedFromCrossGeeksPlugin;
        CrossFirebasePushNotification.Current.NotificationOpened -= OnPushNotificationOpenedFromCrossGeeksPlugin;
    }
}
