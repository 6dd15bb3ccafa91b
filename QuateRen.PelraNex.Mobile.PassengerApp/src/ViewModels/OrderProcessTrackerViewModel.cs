/*
 * Drives the passenger's ride tracking screen for a single ride id. InitializeAsync stores the id,
 * creates the chat manager, initializes and connects the SignalR manager, runs one ride-state
 * poll, and then registers two repeating PollFactory tasks: one for the ride state and one for the
 * user's location. Each ride-state result refreshes the bound driver and address properties, maps
 * the RideStateDTO onto a UI mode or an exit, and rebuilds the map pins, lines and visible span.
 * Terminal states, a successful decline and a matching rate-set change all lead to
 * ExitToMainScreenAsync, which runs at most once per instance, stops both poll tasks, disconnects
 * SignalR and replaces the navigation stack with the main screen. UIMode decides every derived
 * flag the view binds to, and its setter re-notifies those flags.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using CommunityToolkit.Maui.Views;

using QuateRen.PelraNex.Mobile.Common.Chat;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Exceptions;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Factory;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Services;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Helpers;
using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.Mobile.PassengerApp.UIHelper;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

using Microsoft.Maui.Controls.Maps;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Maps;

using Mopups.Services;
using QuateRen.PelraNex.Mobile.PassengerApp.Constans;

#endregion Using Directives

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;

/// <summary>
/// This viewmodel represents the order process tracker page in the app
/// User get here after the Order button is pressed on the MainScreenView.
/// Until a driver do not accept the order, the viewmodel in order to wait for a driver,
/// periodically polls driver - client service for a driver existence.
/// After driver is found, starts to poll the driver's location as well periodically
/// and the route to the clients address is drawn on the map of the page.
/// If poll returns with a change in the order state, viewmodel handles the changes
/// accordingly to the order state switches UIMode or terminates the order process
/// </summary>
public class OrderProcessTrackerViewModel : Common.ViewModels.ViewModel
{
    #region MemberFields

    /// <summary>
    /// Each command is created on first read and cached in these fields. Every one reports itself
    /// as always executable, so all mode and state checks happen inside the handlers they call.
    /// </summary>
    private Command? _navigateBackwardsCommand;
    private Command? _declineOrderCommand;
    private Command? _openChatCommand;
    private Command? _callDriverCommand;
    private Command? _changeFromAddressCommand;

    /// <summary>
    /// Used by SetRideDetails when the server sends no driver rating, so a missing rating is shown
    /// as 5 stars.
    /// </summary>
    private const double DefaultDriverRating = 5;
    private readonly PermissionPluginManager _permissionManager;
    private readonly PassengerAppPreferenceCache _passengerPreferenceCache;
    private readonly PassengerSingalRManager _passengerSingalRManager;
    private readonly TechnicalAPIService _technicalAPIService;
    private readonly CustomerAPIService _customerApiService;
    private readonly CustomerOrderAPIService _customerOrderApiService;
    private readonly DeviceManager _deviceManager;

    /// <summary>
    /// Created in InitializeAsync for the current ride. OpenInRideChat hands it to the chat page,
    /// and Unsubscribe detaches from it only when it exists.
    /// </summary>
    private PassengerChatManager _passengerChatManager;
    private readonly IToastDisplayer _toastDisplayer;

    /// <summary>
    /// Handles returned by PollFactory.AddPollTask. StopPolling removes the two poll tasks by these
    /// values.
    /// </summary>
    private Guid _rideStatePollingIdentifier;
    private Guid _userLocationPollingIdentifier;
    private Guid? _autoIncomingCallRejectionId;
    /// <summary>
    /// Becomes true the first time an Accepted state is handled and is never reset.
    /// OnRideRefusedAsync uses it to tell whether a driver had taken the ride before it was
    /// rejected.
    /// </summary>
    private bool _isArrivingToPickupEntered;
    /// <summary>
    /// Guards IsRidePollingSuspended, because poll callbacks and the decline flow can read and
    /// write the flag from different threads.
    /// </summary>
    private readonly object _isRidePollingSuspendedLock;
    private bool _isRidePollingSuspended;
    /// <summary>
    /// Set once inside ExitToMainScreenAsync under the lock below. After that, every further exit
    /// request and the finish-state handling return early.
    /// </summary>
    private bool _isRideFinishHandlingExecutedAlready;
    private readonly object _isRideFinishHandlingExecutedAlreadyLock;
    /// <summary>
    /// Prevents a second boarding entry for the same ride. It is set when InitializeAsync or
    /// SaveBoardingPosition finds an entry for RideId in the cache.
    /// </summary>
    private bool _isBoradingPositionAlreadySavedForRide;
    private bool _isMicrophoneUnavailableTextMessageSent;

    /// <summary>
    /// Backing field of UIMode. Write through the property so that the dependent flags raise change
    /// notifications.
    /// </summary>
    private PassengerAppEnumValues.OrderProcessTrackerViewUIMode _uiMode;
    /// <summary>
    /// Starts true and follows the outcome of each ride-state poll. DeclineRide refuses to run
    /// while it is false.
    /// </summary>
    private bool _lastPollWasSuccess;
    private long _rideId;
    private long? _driverId;
    private double _driverRating;
    private Address? _fromAddress;
    private string? _fromAddressString;
    private string? _toAddressString;
    private Address? _toAddress;
    private DateTime? _estimatedArriveDate;
    /// <summary>
    /// Also carries the bearing used to rotate the vehicle pin. SetRideDetails derives a new
    /// bearing from the previous position and the new one.
    /// </summary>
    private DriverPosition? _lastKnownDriverLocation;
    /// <summary>
    /// The user-location poll writes this field directly, so LastKnownUserLocation raises no change
    /// notification when the user moves.
    /// </summary>
    private Location? _lastKnownUserLocation;
    private string? _driverFirstName;
    private string? _driverPlateNumber;
    private string? _driverCarDetails;
    private string? _driverPhoneNumber;
    private ImageSource? _driverImageSource;
    private ObservableCollection<PassengerAppMapPin>? _displayablePins;
    private ObservableCollection<DisplayableMapElement>? _displayableMapElements;
    private MapSpan? _customMapSpan;
    private bool _isSignalRAvailable;
    private bool _isCallingAvailable;
    private bool _isExpanded;
    private bool _isMapLoading;
    private string? _lastIncomingChatMessage;

    /// <summary>
    /// The back command only asks whether to leave the app; this page is never popped from here.
    /// </summary>
    public Command NavigateBackwardsCommand => _navigateBackwardsCommand
               ?? (_navigateBackwardsCommand = new Command(() => OnBackButtonPressed(), () => true));

    public Command DeclineOrderCommand => _declineOrderCommand
            ?? (_declineOrderCommand = new Command(() => DeclineRide(), () => true));

    public Command OpenChatCommand => _openChatCommand
            ?? (_openChatCommand = new Command(() => OpenInRideChat(), () => true));

    public Command CallDriverCommand => _callDriverCommand
            ?? (_callDriverCommand = new Command(CallDriver, () => true));

    public Command ChangeFromAddressCommand => _changeFromAddressCommand
            ?? (_changeFromAddressCommand = new Command(() => ChangeFromAddress(), () => true));

    /// <summary>
    /// Timeout when a missed call view should be shown after an automatically rejected incoming call
    /// </summary>
    private TimeSpan AutoIncomingCallRejectionTimeout => TimeSpan.FromSeconds(40);
    /// <summary>
    /// Read at the start of every ride-state poll callback. While it is true the callback ignores
    /// results, so a decline in progress is not overtaken by a concurrent state change.
    /// </summary>
    private bool IsRidePollingSuspended
    {
        get
        {
            lock (_isRidePollingSuspendedLock)
            {
                return _isRidePollingSuspended;
            }
        }
        set
        {
            lock (_isRidePollingSuspendedLock)
            {
                _isRidePollingSuspended = value;
            }
        }
    }

    #endregion MemberFields

    #region Constructor

    /// <summary>
    /// Services are resolved from the container, so the view model is built without constructor
    /// arguments.
    /// </summary>
    public OrderProcessTrackerViewModel()
    {
        _isRideFinishHandlingExecutedAlreadyLock = new();
        _isRidePollingSuspendedLock = new();
        _customerOrderApiService = Resolver.Resolve<CustomerOrderAPIService>();
        _customerApiService = Resolver.Resolve<CustomerAPIService>();
        _technicalAPIService = Resolver.Resolve<TechnicalAPIService>();
        _passengerPreferenceCache = Resolver.Resolve<PassengerAppPreferenceCache>();
        _passengerSingalRManager = Resolver.Resolve<PassengerSingalRManager>();
        _deviceManager = Resolver.Resolve<DeviceManager>();
        _permissionManager = Resolver.Resolve<PermissionPluginManager>();
        _toastDisplayer = DependencyService.Get<IToastDisplayer>();
        _isMapLoading = true;
        // Starts in LoadingDetails so no driver details or chat controls show before the first
        // ride state arrives. LastPollWasSuccess starts true, so decline is allowed before the
        // first poll completes.
        UIMode = PassengerAppEnumValues.OrderProcessTrackerViewUIMode.LoadingDetails;
        LastPollWasSuccess = true;
        // The countdown timer needs a dispatcher on the creating thread. Without one the
        // constructor returns here, and the ETA text then only refreshes when EstimatedArriveDate
        // itself changes.
        var dispatcher = Microsoft.Maui.Dispatching.Dispatcher.GetForCurrentThread();
        if (dispatcher is null)
        {
            return;
        }
        // Every 15 seconds while the driver is on the way, the ETA string is re-notified so its
        // minute count follows the clock even without a new poll. Returning false once the
        // passenger is in the car stops the timer permanently. In every other mode, including the
        // search and loading modes, it keeps ticking without doing anything.
        dispatcher.StartTimer(TimeSpan.FromSeconds(15), () =>
        {
            if (UIMode == PassengerAppEnumValues.OrderProcessTrackerViewUIMode.ArrivingToPickupDestination)
            {
                NotifyPropertyChanged(nameof(EstimatedArriveDateString));
            }
            else if (UIMode == PassengerAppEnumValues.OrderProcessTrackerViewUIMode.PassengerInCar)
            {
                return false;
            }
            return true;
        });
    }

    #endregion Constructor

    #region ViewModelOverrides

    /// <inheritdoc />
    public override void Subscribe()
    {
        // Subscribe
        try
        {
            // The base subscription runs first. If any step throws, the error is logged and the
            // remaining subscriptions in this block are skipped.
            base.Subscribe();
            SubscribeToChatEvents();
            // Rate-set changes are acted on only when the event's ride id matches RideId; see
            // CustomerRideLogic_RateSetChanged.
            CustomerRideLogic.RateSetChanged += CustomerRideLogic_RateSetChanged;
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(OrderProcessTrackerViewModel)} at {nameof(Subscribe)}: " +
                $"Exception occured at subscribing");
        }
    }

    /// <inheritdoc />
    public override void Unsubscribe()
    {
        // Unsubscribe
        try
        {
            // Mirrors Subscribe step by step. Any handler left attached here would keep reacting
            // to chat or rate events after the page is gone.
            base.Unsubscribe();
            UnsubscribeFromChatEvents();
            CustomerRideLogic.RateSetChanged -= CustomerRideLogic_RateSetChanged;
            // The chat manager handler is attached in InitializeAsync rather than in Subscribe,
            // and the manager stays null until then, hence the check.
            if (_passengerChatManager is not null)
            {
                _passengerChatManager.OnPreviousMessagesUpdated -= PassengerChatManager_OnPreviousMessagesUpdated;
            }
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(OrderProcessTrackerViewModel)} at {nameof(Unsubscribe)}: " +
                $"Exception occured at unsubscribing");
        }
    }

    private void PassengerChatManager_OnPreviousMessagesUpdated(Common.Chat.ChatMessage[] e)
    {
        try
        {
            // A null or empty batch leaves the last incoming message preview unchanged.
            if (e is null || !e.Any())
            {
                return;
            }

            // Walks the batch newest first and keeps only the first incoming message, so outgoing
            // messages never become the preview. If the batch holds no incoming message, the
            // preview is left as it was.
            foreach (var message in e.OrderByDescending(z => z.TimeStamp))
            {
                if (message.Direction is ChatMessageDirection.Incoming)
                {
                    LastIncomingChatMessage = message.NotificationDisplayableMessage;
                    break;
                }
            }
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, "Could not handle PassengerChatManager's message update.");
        }
    }

    /// <summary>
    /// Attaches the text-message handlers. UnsubscribeFromChatEvents removes exactly the same two
    /// handlers, so any handler added here must also be removed there.
    /// </summary>
    private void SubscribeToChatEvents()
    {
        try
        {
            CustomerRideLogic.TextMessageRecieved += CustomerRideLogic_TextMessageRecieved;
            CustomerRideLogic.TextMessageOpened += CustomerRideLogic_TextMessageOpened;
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(OrderProcessTrackerViewModel)} at {nameof(SubscribeToChatEvents)}: " +
                $"Subscribing to chat events has failed.");
        }
    }

    private void UnsubscribeFromChatEvents()
    {
        try
        {
            CustomerRideLogic.TextMessageRecieved -= CustomerRideLogic_TextMessageRecieved;
            CustomerRideLogic.TextMessageOpened -= CustomerRideLogic_TextMessageOpened;
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(OrderProcessTrackerViewModel)} at {nameof(UnsubscribeFromChatEvents)}: " +
                $"Unsubscribing from chat events has failed.");
        }
    }

    /// <inheritdoc />
    public override void OnViewAppearing()
    {
        base.OnViewAppearing();
        // Marks the shared ViewRenderingState as rendered once this page appears.
        Resolver.Resolve<ViewRenderingState>().IsViewRendered = true;
    }

    /// <summary>
    /// Asynchron initializing method for OrderProcessTracker view model
    /// with locking the user interface
    /// </summary>
    public async Task InitializeAsync(long rideId)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(InitializeAsync)}: " +
                    $"Initializing {nameof(OrderProcessTrackerViewModel)} with {nameof(rideId)}: {rideId}.");

            // The UI stays locked while the ride id, chat manager and SignalR manager are set up.
            // The finally block unlocks it even if a step throws.
            await base.LockUserInterfaceAsync();

            // RideId must be set before the poll tasks are created, because the ride-state task is
            // built with the current RideId. The copy in the preference cache records the active
            // ride; every exit path clears it again.
            RideId = rideId;
            _passengerPreferenceCache.RideId = rideId;

            // A new chat manager is bound to this ride id, and its history updates feed the
            // last-message preview.
            _passengerChatManager = new PassengerChatManager(rideId);
            _passengerChatManager.OnPreviousMessagesUpdated += PassengerChatManager_OnPreviousMessagesUpdated;

            // Initializes the manager with the bearer token, device id and customer id before
            // ConnectToSignalR calls Connect on it.
            InitalizeSignalRManager();
            // InitializePollFactoryWithPredloading and ConnectToSignalR both return tasks that
            // this method does not await. The initial ride-state poll and the connection attempt
            // therefore carry on after the UI has been unlocked.
            InitializePollFactoryWithPredloading(rideId);
            ConnectToSignalR();
            // If the cache already holds a boarding entry for this ride, the flag stops
            // SaveBoardingPosition from adding another one.
            if (_passengerPreferenceCache.LastBoardingPositions?.Any(z => z?.RideId == rideId) is true)
            {
                MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(InitializeAsync)}: " +
                    $"Boarding position has been already saved for ride: {rideId}");
                _isBoradingPositionAlreadySavedForRide = true;
            }
        }
        finally
        {
            base.UnlockUserInterfaceAsync();
        }
    }

    #endregion ViewModelOverrides


    #region ButtonHandling Methods

    /// <summary>
    /// Handling the Back button press event shown to user in a message box
    /// </summary>
    private async void OnBackButtonPressed()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(OnBackButtonPressed)}: " +
                                          $"Handling back button press on {nameof(OrderProcessTrackerViewModel)}. " +
                                          $"{nameof(UIMode)}: {UIMode}");

            // All four texts come from translation keys. The exit path runs when the dialog
            // returns false, which pairs with the exit label passed last; the stay label passed
            // third leaves everything as it is.
            var confirmation = await DialogHelper.DisplayYesNoDialog(
                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("TitleAreYouSureYouWantToExit")!,
                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BodyAreYouSureYouWantToExit")!,
                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OrderProcessTrackerViewModelStayInApp")!,
                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OrderProcessTrackerViewModelExitFromApp")!);

            if (!confirmation)
            {
                // The cached ride id is cleared before the application exits. The poll tasks and
                // the SignalR connection are not touched here.
                _passengerPreferenceCache.RideId = null;
                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OnBackButtonPressed)}: " +
                    $"The user choosed to exit the application, after confirming it.");
                _deviceManager.ExitApplication();
            }
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                $"{nameof(OrderProcessTrackerViewModel)} at {nameof(OnBackButtonPressed)}: Exception occured at handling backbutton press",
                "OrderProcessTrackerViewModelCouldNotNavigateBackwards");
        }
    }

    #endregion ButtonHandling Methods

    #region PollMethods

    /// <summary>
    /// Initializes a polling task and add to the poll factory
    /// The task will call the client service every 'RideStatePollThresoldInSec'
    /// seconds to check for driver existence until a driver found.
    /// The poll task remains after the order process tracker page is left
    /// it will continue polling the ride state
    /// </summary>
    private void InitalizePollFactory()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(InitalizePollFactory)}: " +
                $"Creating PollFactory task for RideState polling.");
            // The ride-state interval is the cached threshold in seconds times 1000; for example,
            // 5 seconds becomes 5000 milliseconds. Each result goes to
            // OnRideStatePollResultGotAsync and each failure to OnRideStatePollExceptionOccured,
            // with RideId passed as the poll argument.
            var rideStatePollFactoryTask = PollFactory.CreatePollFactoryTask(
                _passengerPreferenceCache.RideStatePollThresoldInSec * 1000,
                CustomerRideLogic.PollRideStateLogic,
                OnRideStatePollResultGotAsync,
                OnRideStatePollExceptionOccured,
                RideId
            );

            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(InitalizePollFactory)}: " +
                $"Creating PollFactory task for User location polling.");
            // User-location polling runs on a fixed millisecond interval from the constants class
            // and takes no extra argument.
            var userLocationPollFactoryTask = PollFactory.CreatePollFactoryTask(
                PassengerAppConstans.TrackerViewModelLocationPollThresholdInMilisec,
                UserLocationLogic.PollUserLocationLogic,
                OnUserLocationPollResultGot,
                OnUserLocationPollExceptionOccured
            );

            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(InitalizePollFactory)}: " +
                $"Adding PollFactory task for RideState polling to the PollFactory.");
            // Both identifiers are kept so that StopPolling can remove exactly these two tasks.
            _rideStatePollingIdentifier = PollFactory.AddPollTask(rideStatePollFactoryTask);

            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(InitalizePollFactory)}: " +
                $"Adding PollFactory task for User location polling to the PollFactory.");
            _userLocationPollingIdentifier = PollFactory.AddPollTask(userLocationPollFactoryTask);
            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(InitalizePollFactory)}: " +
                $"Initalizing sucessed.");
        }
        catch (Exception ex)
        {
            // A failure while creating or adding a task is reported through the runtime error
            // handler. A task added before the failure stays registered.
            CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                $"{nameof(OrderProcessTrackerViewModel)} at {nameof(InitalizePollFactory)}: Exception occured at initalizing polling",
                "OrderProcessTrackerViewModelErrorPollInitalize");
        }
    }

    /// <summary>
    /// Stop the polling task which calls the client service
    /// and check the driver existence. Called when driver is found
    /// an the process enters the tracking phase
    /// </summary>
    private void StopPolling()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(StopPolling)}: " +
                $"Stopping poll with ids: {nameof(_rideStatePollingIdentifier)}: '{_rideStatePollingIdentifier}'," +
                $" {nameof(_userLocationPollingIdentifier)}: '{_userLocationPollingIdentifier}'.");
            // The ride-state task is removed first. If that removal throws, the location task is
            // not removed and the error is only logged.
            PollFactory.RemovePollTask(_rideStatePollingIdentifier);
            PollFactory.RemovePollTask(_userLocationPollingIdentifier);
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex,
                $"{nameof(OrderProcessTrackerViewModel)} at {nameof(StopPolling)}: Exception occured at stopping poll tasks");
        }
    }

    #endregion PollMethods

    #region SignalRMethods

    /// <summary>
    /// Initalize SignalRManager instance to use with it's client service
    /// </summary>
    private void InitalizeSignalRManager()
    {
        try
        {
            // The resolved manager may already be initialized; in that case its existing setup is
            // kept and only a log line is written.
            if (!_passengerSingalRManager.IsInitalized)
            {
                MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(InitalizeSignalRManager)}: " +
                    "Initalizing SignalRManager started.");
                _passengerSingalRManager.Initalize(_passengerPreferenceCache.CurrentBearerToken!,
                    _deviceManager.GetUniqueDeviceID()!,
                    _passengerPreferenceCache.CustomerID.ToString()!);
            }
            else
            {
                MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(InitalizeSignalRManager)}: " +
                    "SignalRManager has been already initalized, no need to reinitalize.");
            }
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                $"{nameof(OrderProcessTrackerViewModel)} at {nameof(InitalizeSignalRManager)}: " +
                $"Could not initalize SignalRManager", "OrderProcessTrackerViewModelErrorSignalR");
        }
    }

    /// <summary>
    /// Try connecting to the SignalR hub
    /// </summary>
    private async Task ConnectToSignalR()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(ConnectToSignalR)}: " +
                "Connecting to SignalR on SignalRManager started.");
            // IsSignalRAvailable becomes true only after Connect completes. If Connect throws, the
            // flag keeps its previous value and the error goes to the runtime error handler.
            await _passengerSingalRManager.Connect();
            IsSignalRAvailable = true;
            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(ConnectToSignalR)}: " +
                "Connecting to SignalR on SignalRManager sucessed.");
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                $"{nameof(OrderProcessTrackerViewModel)} at {nameof(ConnectToSignalR)}: " +
                $"Could not connect on SignalRManager", "OrderProcessTrackerViewModelErrorSignalR");
        }
    }

    /// <summary>
    /// Try to disconnect from the SignalR hub
    /// </summary>
    private void DisconnectFromSignalR()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(DisconnectFromSignalR)}: " +
                "Disconnecting signal send to SignalRManager.");
            // Called from ExitToMainScreenAsync after polling stops. The flag is set to false only
            // if Disconnect does not throw.
            _passengerSingalRManager.Disconnect();
            IsSignalRAvailable = false;
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex,
                $"{nameof(OrderProcessTrackerViewModel)} at {nameof(DisconnectFromSignalR)}: Could not disconnect from SignalRManager");
        }
    }

    #endregion SignalRMethods

    #region UserLocationLogic

    /// <summary>
    /// Called when an exception occures at polling the user's location
    /// </summary>
    private void OnUserLocationPollExceptionOccured()
    {
        // Location poll failures are only logged. Unlike ride-state failures, they do not change
        // LastPollWasSuccess.
        MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(OnUserLocationPollExceptionOccured)}: " +
            $"Exception occured at polling user location");
    }

    /// <summary>
    /// Called when the result object which contains
    /// the current users's location.
    /// </summary>
    /// <param name="result">Represents the poll result value</param>
    private void OnUserLocationPollResultGot(IPollFactoryResult result)
    {
        // Results of any other type are ignored.
        if (result is PollLocationResult pollResult)
        {
            if (pollResult.Location is null)
            {
                MobileLogger.Instance.LogWarning($"{nameof(OrderProcessTrackerViewModel)} at {nameof(OnUserLocationPollResultGot)}: " +
                    $"The {nameof(Location)} does not contained value");
                return;
            }

            // Avoid displaying the same pin over and over again
            if (_lastKnownUserLocation is not null
                && _lastKnownUserLocation.Latitude == pollResult.Location.Latitude
                && _lastKnownUserLocation.Longitude == pollResult.Location.Longitude)
            {
                return;
            }

            // A fresh Location copy is stored and the map is rebuilt. Because the comparison above
            // uses exact equality, any change in either coordinate, however small, triggers a
            // redraw. The redraw task is not awaited, and RedrawPinsByUIMode logs its own errors.
            _lastKnownUserLocation = new Location(pollResult.Location.Latitude, pollResult.Location.Longitude);
            RedrawPinsByUIMode();
        }
    }

    #endregion UserLocationLogic

    #region RideStateLogic + RideStatePollLogic + BoardingPosition

    /// <summary>
    /// Called when an exception occures at polling the ride's state
    /// </summary>
    private void OnRideStatePollExceptionOccured()
    {
        // Marks the connection as failed, so DeclineRide refuses to run until a later poll
        // succeeds and sets the flag back.
        LastPollWasSuccess = false;
        MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(OnRideStatePollExceptionOccured)}: " +
            $"Exception occured at polling ride state");
    }

    /// <summary>
    /// Perform initial poll for ride details and initialize poll factory
    /// </summary>
    private async Task InitializePollFactoryWithPredloading(long rideId)
    {
        try
        {
            // One ride-state poll runs directly so the screen shows details, the UI mode and pins
            // before the first timed poll fires.
            var pollRideStateResult = await CustomerRideLogic.PollRideStateLogic(rideId);

            // A response is applied only when it is a PollRideStateAPIResponse and passes the
            // handler's success check, which shows no dialog. Otherwise nothing is set here.
            if (pollRideStateResult is PollRideStateAPIResponse rideState &&
                APIResponseHandler.HandleApiResponseWithoutUserDialog(rideState))
            {
                SetRideDetails(rideState);
                // Every state, terminal ones included, goes through the same handler here. A ride
                // that has already finished or been cancelled therefore leads straight to the main
                // screen.
                await SetUIModeOrHandleRideStateChangeByRideStateAsync(rideState.RideState);
                await RedrawPinsByUIMode();
            }
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex,
                $"{nameof(OrderProcessTrackerViewModel)} at {nameof(InitializePollFactoryWithPredloading)}: " +
                $"Exception occured at getting ride details before initiating polling. {nameof(rideId)}={rideId}");
        }
        // Placed after the try block, so the timed polling is registered even when the initial
        // poll failed or threw.
        InitalizePollFactory();
    }

    /// <summary>
    /// Called when the result object which contains
    /// the current ride parameters  or an error message
    /// are got back from polling
    /// </summary>
    /// <param name="result">Represents the poll result value</param>
    private async Task OnRideStatePollResultGotAsync(IPollFactoryResult result)
    {
        // Without handling this, host app might be closed even if the ride was successfuly ended.
        if (IsRidePollingSuspended)
        {
            return;
        }
        // Results of another type are ignored and leave LastPollWasSuccess unchanged.
        if (result is PollRideStateAPIResponse pollResult)
        {
            // A successful response marks the connection healthy again, which re-enables
            // DeclineRide.
            if (APIResponseHandler.HandleApiResponseWithoutUserDialog(pollResult))
            {
                LastPollWasSuccess = true;

                // These three states keep the ride open. Details are refreshed before the state
                // handler runs, so the new mode and the redrawn pins use current driver and
                // address values.
                if (pollResult.RideState is
                    RideStateDTO.Unallocated or
                    RideStateDTO.Accepted or
                    RideStateDTO.PassengerOnBoard)
                {
                    SetRideDetails(pollResult);
                    await SetUIModeOrHandleRideStateChangeByRideStateAsync(pollResult.RideState);
                    await RedrawPinsByUIMode();
                }
                else
                {
                    // Any other state is handled first, which may show a dialog or exit to the
                    // main screen. PollCancelledException is then thrown out of this callback to
                    // PollFactory, carrying the ride id and state in its message.
                    await SetUIModeOrHandleRideStateChangeByRideStateAsync(pollResult.RideState);
                    throw new PollCancelledException($"{nameof(pollResult.RideId)}" +
                        $"={pollResult.RideId}, {nameof(pollResult.RideState)}={pollResult?.RideState.ToDebugString()}");
                }
            }
            else
            {
                // A failed response is logged with its error message and disables DeclineRide
                // until a later poll succeeds.
                LastPollWasSuccess = false;
                MobileLogger.Instance.LogError($"{nameof(OrderProcessTrackerViewModel)} at {nameof(OnRideStatePollResultGotAsync)}: " +
                                        $"Poll ride state failed. {nameof(pollResult.ErrorMessage)}: {pollResult?.ErrorMessage}");
            }
        }
    }

    /// <summary>
    /// Sets the displayable view model properties based on the ride details (the result of a successfull ride state poll).
    /// </summary>
    /// <param name="rideDetails">The result of the succesfull ride state poll.</param>
    private void SetRideDetails(PollRideStateAPIResponse rideDetails)
    {
        // Every detail is copied on each successful poll, so a field the server leaves empty
        // clears the matching property. DriverCarDetails joins brand and type with one space:
        // brand "A" and type "B" give "A B", and two nulls give a single space.
        FromAddress = rideDetails.FromAddress;
        ToAddress = rideDetails.ToAddress;
        DriverId = rideDetails.DriverId;
        DriverFirstName = rideDetails.DriverFirstName;
        DriverPhoneNumber = rideDetails.DriverPhoneNumber;
        DriverPlateNumber = rideDetails.RegistrationPlate;
        DriverCarDetails = rideDetails.CarBrand + " " + rideDetails.CarType;
        // The setter stores the value unrounded; the getter rounds it for display.
        DriverRating = rideDetails.DriverRating ?? DefaultDriverRating;
        EstimatedArriveDate = rideDetails.EstimatedArriveDate;
        // Without both coordinates, the previous driver position is kept and nothing is logged.
        if (rideDetails.DriverLatitude is null
            || rideDetails.DriverLongitude is null)
        {
            return;
        }

        // Coordinates equal to 0 or double.MinValue are treated as invalid. The previous position
        // is then kept and an error is logged.
        if (rideDetails.DriverLatitude is not null
            && rideDetails.DriverLongitude is not null
            && rideDetails.DriverLatitude is not 0
            && rideDetails.DriverLongitude is not 0
            && rideDetails.DriverLatitude is not double.MinValue
            && rideDetails.DriverLongitude is not double.MinValue)
        {
            // The previous bearing is kept by default. A new bearing is computed from the old
            // point to the new one, and converted from radians to degrees, only when both latitude
            // and longitude differ. A move along just one axis, or an unchanged position, keeps
            // the old heading, and the very first position has no bearing.
            double? driverBearing = LastKnownDriverLocation?.Bearing;
            if (LastKnownDriverLocation is not null
                && LastKnownDriverLocation.Latitude != rideDetails.DriverLatitude
                && LastKnownDriverLocation.Longitude != rideDetails.DriverLongitude)
            {
                var bearingBetweenCoordinates = GPSHelper.CalculateBearing(LastKnownDriverLocation.Latitude,
                    LastKnownDriverLocation.Longitude, rideDetails.DriverLatitude.Value, rideDetails.DriverLongitude.Value);
                driverBearing = GPSHelper.RadiansToDegrees(bearingBetweenCoordinates);
            }
            // The position object is replaced on every valid update, so SaveBoardingPosition and
            // the redraw always read the newest fix.
            LastKnownDriverLocation = new DriverPosition(rideDetails.DriverLatitude.Value, rideDetails.DriverLongitude.Value, driverBearing);
        }
        else
        {
            MobileLogger.Instance.LogError($"{nameof(OrderProcessTrackerViewModel)} at {nameof(SetRideDetails)}: " +
                $"The {nameof(rideDetails.DriverLatitude)} or" +
                $" {nameof(rideDetails.DriverLongitude)} does not contained a valid value for location. " +
                $"Ignoring setting the {nameof(LastKnownDriverLocation)}. {nameof(rideDetails.DriverLatitude)}: " +
                $"{rideDetails.DriverLatitude}, {nameof(rideDetails.DriverLongitude)}: {rideDetails.DriverLongitude}");
        }
    }

    /// <summary>
    /// Exit to maainscreenviewmodel.
    /// </summary>
    private async Task ExitToMainScreenAsync(bool displayRatingDialog, bool dismissPopups)
    {
        try
        {
            // The lock makes the check and the set of the flag a single step, so when a poll
            // callback, the decline flow and a rate change race here, only the first caller
            // proceeds. The flag is never reset, so later calls also return at once, even after a
            // failed exit. The early return still runs the finally block, which unlocks the UI.
            lock (_isRideFinishHandlingExecutedAlreadyLock)
            {
                if (_isRideFinishHandlingExecutedAlready)
                {
                    return;
                }
                else
                {
                    _isRideFinishHandlingExecutedAlready = true;
                }
            }

            // The cached ride id is cleared before anything else can fail, so the stored active
            // ride is forgotten even if navigation does not succeed.
            _passengerPreferenceCache.RideId = null;

            await LockUserInterfaceAsync();
            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(ExitToMainScreenAsync)}: " +
                $"Exiting to {nameof(MainScreenViewModel)}.");

            // Both poll tasks are removed and SignalR is disconnected before the main screen
            // loads, so this instance stops receiving new ride-state and location polls.
            StopPolling();
            DisconnectFromSignalR();

            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(ExitToMainScreenAsync)}: " +
                $"Getting after login start data.");

            // Start data is loaded before navigating. If the load throws, navigation is skipped
            // and the error is reported.
            await LoginManager.InstanceInIOCContainer.GetAfterLoginStartData();

            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(ExitToMainScreenAsync)}: " +
                $"Getting after login start data successed, navigating to mainscreen.");

            // Popups are dismissed only on request. The finish and customer-decline states and
            // DeclineRide ask for it; Finished, ServerCancelled, a refusal and a rate change do
            // not.
            if (dismissPopups)
            {
                await MopupService.Instance.PopAllAsync();
            }
            // Replaces the navigation stack with the main screen and initializes it. The rating
            // dialog for this ride's id is requested only when displayRatingDialog is true.
            await Navigation?.PushToRoot<MainScreenViewModel>((vm, v) =>
            {
                vm.Initalize();
                if (displayRatingDialog)
                {
                    vm.DisplayRatingDialog(RideId);
                }
            })!;
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                $"{nameof(OrderProcessTrackerViewModel)} at {nameof(ExitToMainScreenAsync)}: " +
                $"Could not exit to mainscreen, exception occured",
                "OrderProcessTrackerViewModelCouldNotGetPreviousChatMessages");
        }
        finally
        {
            await UnlockUserInterfaceAsync();
        }
    }

    /// <summary>
    /// isSearchingForDriver picks the body text. True shows the plain declined message, used when
    /// an accepted driver drops the ride and the search restarts. False shows the no-free-driver
    /// message, used just before exiting after a rejection. Any open popups are closed first.
    /// </summary>
    private async Task DisplayRideDeclinedDialog(bool isSearchingForDriver)
    {
        try
        {

            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(DisplayRideDeclinedDialog)}: " +
                                          $"Displaying ride declined dialog for ride: {RideId}.");
            await MopupService.Instance.PopAllAsync();

            if (isSearchingForDriver)
            {
                await DialogHelper.DisplayAlertDialog(
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OrderProcessTrackerViewModelRideDeclinedTitle")!,
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OrderProcessTrackerViewModelRideDeclinedBody")!,
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OrderProcessTrackerViewModelRideDeclinedOk")!);
            }
            else
            {
                await DialogHelper.DisplayAlertDialog(
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OrderProcessTrackerViewModelRideDeclinedTitle")!,
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OrderProcessTrackerViewModelRideDeclinedNoFreeDriverFoundBody")!,
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OrderProcessTrackerViewModelRideDeclinedOk")!);
            }
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                                                             $"{nameof(OrderProcessTrackerViewModel)} at {nameof(DisplayRideDeclinedDialog)}: " +
                                                                 $"Could not Display ride declined dialog",
                                                             "OrderProcessTrackerViewModelErrorDisplayRideDeclinedPopup");
        }
    }

    private void DisplayRideRefusedDialog()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(DisplayRideRefusedDialog)}: " +
                                          $"Displaying ride refused dialog for ride: {RideId}.");
            // The alert is not awaited, so the refusal flow goes on to the exit while the dialog
            // is still open.
            DialogHelper.DisplayAlertDialog(
                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OrderProcessTrackerViewModelRideRefusedTitle")!,
                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OrderProcessTrackerViewModelRideRefusedBody")!,
                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OrderProcessTrackerViewModelRideRefusedOk")!);
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                                                             $"{nameof(OrderProcessTrackerViewModel)} at {nameof(DisplayRideRefusedDialog)}: " +
                                                                 $"Could not Display ride refused dialog",
                                                             "OrderProcessTrackerViewModelErrorDisplayRideRefusedPopup");
        }
    }

    /// <summary>
    /// Sets the ui mode of <see cref="OrderProcessTrackerViewModel"/> or handles ride state change calls.
    /// </summary>
    /// <param name="rideState"></param>
    private async Task SetUIModeOrHandleRideStateChangeByRideStateAsync(RideStateDTO rideState)
    {
        try
        {
            // The compound OR keeps the flag true once Accepted has been seen, whatever states
            // follow.
            _isArrivingToPickupEntered |= rideState == RideStateDTO.Accepted;


            switch (rideState)
            {
                // No driver is assigned, so the search mode is shown, with a declined notice if a
                // driver had already been on the way.
                case RideStateDTO.Unallocated:
                    OnRideUnaccounted();
                    break;
                
                // A rejection shows the matching dialog and then leaves for the main screen
                // without a rating dialog.
                case RideStateDTO.Rejected:
                    await OnRideRefusedAsync();
                    break;

                // Finished and ServerCancelled leave without a rating dialog and keep any open
                // popups.
                case RideStateDTO.Finished:
                case RideStateDTO.ServerCancelled:
                    await ExitToMainScreenAsync(displayRatingDialog: false, dismissPopups: false);
                    break;

                case RideStateDTO.Accepted:
                    ChangeUIMode(PassengerAppEnumValues.OrderProcessTrackerViewUIMode.ArrivingToPickupDestination);
                    break;

                // Popups are cleared before switching to the in-car mode. The boarding position is
                // then saved from the driver location that SetRideDetails stored just before this
                // call.
                case RideStateDTO.PassengerOnBoard:
                    await MopupService.Instance.PopAllAsync();
                    ChangeUIMode(PassengerAppEnumValues.OrderProcessTrackerViewUIMode.PassengerInCar);
                    SaveBoardingPosition();
                    break;

                // A customer or driver finish and a customer decline exit with the rating dialog
                // and dismiss popups. The flag check lets a callback that arrives after an exit
                // has already run return without calling again; ExitToMainScreenAsync repeats the
                // check under its own lock.
                case RideStateDTO.FinishedByCustomer:
                case RideStateDTO.FinishedByDriver:
                case RideStateDTO.DeclinedByCustomer:
                        lock (_isRideFinishHandlingExecutedAlreadyLock)
                        {
                            if (_isRideFinishHandlingExecutedAlready)
                            {
                                return;
                            }
                        }
                        await ExitToMainScreenAsync(displayRatingDialog: true, dismissPopups: true);
                        break;

                // An unexpected state throws. The catch below reports it through the runtime error
                // handler and the mode stays unchanged.
                default:
                    throw new Exception("Unknown RideState: " + rideState.ToString());
            }


        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                $"{nameof(OrderProcessTrackerViewModel)} at {nameof(SetUIModeOrHandleRideStateChangeByRideStateAsync)}: " +
                $"Could not Display ride declined dialog",
                "OrderProcessTrackerViewModelErrorDisplayRideDeclinedPopup");
        }
    }

    private void OnRideUnaccounted()
    {
        // Falling back from ArrivingToPickupDestination to Unallocated means the accepted driver
        // is gone, so the declined notice is shown. Its task is not awaited, so the switch to the
        // search mode happens right away.
        if (UIMode is PassengerAppEnumValues.OrderProcessTrackerViewUIMode.ArrivingToPickupDestination)
        {
            DisplayRideDeclinedDialog(isSearchingForDriver: true);
        }
        ChangeUIMode(PassengerAppEnumValues.OrderProcessTrackerViewUIMode.DriverSearchInProgress);
    }

    private async Task OnRideRefusedAsync()
    {
        // Uses the latched Accepted flag rather than the current mode. For example, Accepted
        // followed by Rejected shows the driver view and the no-free-driver text, while Rejected
        // without an earlier Accepted shows the refused dialog. Both paths then exit without a
        // rating dialog.
        if (_isArrivingToPickupEntered)
        {
            ChangeUIMode(PassengerAppEnumValues.OrderProcessTrackerViewUIMode.ArrivingToPickupDestination);
            await DisplayRideDeclinedDialog(false);
        }
        else
        {
            DisplayRideRefusedDialog();
        }
        await ExitToMainScreenAsync(displayRatingDialog: false, dismissPopups: false);
    }

    /// <summary>
    /// Change the current UIMode of the <see cref="OrderProcessTrackerViewModel"/>
    /// </summary>
    /// <param name="uiModeToSet">The <see cref="PassengerAppEnumValues.OrderProcessTrackerViewUIMode"/> to set to the local property.</param>
    private void ChangeUIMode(PassengerAppEnumValues.OrderProcessTrackerViewUIMode uiModeToSet)
    {
        try
        {
            // Setting the same mode again does nothing, so repeated poll results neither log nor
            // collapse the expanded panel.
            if (uiModeToSet == UIMode)
            {
                return;
            }

            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(ChangeUIMode)}: " +
                                          $"UIMode is changing from {UIMode} to {uiModeToSet}");
            UIMode = uiModeToSet;
            // The incoming-message preview is cleared on entering the car, where IsChattingEnabled
            // is false.
            if (uiModeToSet == PassengerAppEnumValues.OrderProcessTrackerViewUIMode.PassengerInCar)
            {
                LastIncomingChatMessage = null;
            }
            // Any actual mode change collapses the expanded panel.
            if (IsExpanded)
            {
                MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(ChangeUIMode)}: " +
                    $"Collapsing chat when changing UIMode.");
                IsExpanded = false;
            }
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex,
                                               $"{nameof(OrderProcessTrackerViewModel)} at {nameof(ChangeUIMode)}: " +
                                                   $"Could not change UIMode, exception occured.");
        }
    }

    #endregion RideState + RideStatePollLogic

    #region Order Order Decline logic

    private async Task DeclineRide()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(DeclineRide)}: " +
                 $"Decline ride started for '{RideId}'. Confirming popup appering");

            // Declining is refused once the passenger is in the car. The alert is not awaited.
            if (UIMode is PassengerAppEnumValues.OrderProcessTrackerViewUIMode.PassengerInCar)
            {
                MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(DeclineRide)}: " +
                    $"Could not decline ride, the {nameof(UIMode)} was {UIMode}");
                DialogHelper.DisplayAlertDialog(
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OrderProcessTrackerInCarDeclineErrorTitle")!,
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OrderProcessTrackerInCarDeclineErrorContent")!,
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OrderProcessTrackerInCarDeclineErrorOk")!);
                return;
            }

            // We cannot give any feedback from the server if the last ride state poll was unsuccessful.
            if (!LastPollWasSuccess)
            {
                MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(DeclineRide)}: " +
                    $"The last poll was unsuccess. Decline is not available");
                DialogHelper.DisplayAlertDialog(
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OrderProcessTrackerNoConnectionCouldNotDeclineTitle")!,
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OrderProcessTrackerNoConnectionCouldNotDeclineContent")!,
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OrderProcessTrackerNoConnectionOk")!);
                return;
            }

            // The decline goes ahead when the dialog returns false, which pairs with the
            // YesDecline label passed last; the back-button prompt uses the same layout.
            if (!await DialogHelper.DisplayYesNoDialog(
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("TitleDeclineOrderQuestion")!,
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ContentDeclineOrderQuestion")!,
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("NoDecline")!,
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("YesDecline")!))
            {
                // Polling is suspended before the UI lock and the server call. A poll result that
                // arrives meanwhile, such as DeclinedByCustomer, is then ignored and cannot start
                // its own exit with a rating dialog.
                IsRidePollingSuspended = true;
                await base.LockUserInterfaceAsync();
                MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(DeclineRide)}: " +
                    $"User accepted the order decline question. Declining server call starting");
                var declineOrderResult = await _customerOrderApiService.DeclineRide(RideId);
                // On success the exit dismisses popups and skips the rating dialog. Polling stays
                // suspended because this instance is leaving.
                if (await APIResponseHandler.HandleApiResponse(declineOrderResult))
                {
                    MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(DeclineRide)}: " +
                        $"Declining order was sucess on the server");
                    await ExitToMainScreenAsync(displayRatingDialog: false, dismissPopups: true);
                }
                else
                {
                    MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(DeclineRide)}: " +
                       $"Declining order was unsucess on the server. Continue polling.");
                    // After a failed server response, polling resumes and the tracker stays as it
                    // was.
                    IsRidePollingSuspended = false;
                }
            }
            else
            {
                MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(DeclineRide)}: " +
                    $"User is cancelled the order decline.");
            }
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                $"Could not decline ride, exception occured", "ErrorMessageOnDeclineOrder");
            // An exception also resumes polling, so the tracker keeps following the ride.
            IsRidePollingSuspended = false;
        }
        finally
        {
            // The finally block unlocks on every path, including the early returns and the case
            // where the user keeps the order and no lock was taken.
            await base.UnlockUserInterfaceAsync();
        }
    }

    #endregion Order Order Decline logic

    #region RedrawPins

    /// <summary>
    /// Draws the displayable pins based on <see cref="UIMode"/>
    /// </summary>
    private async Task RedrawPinsByUIMode()
    {
        try
        {
            // Fresh lists are built on every call and assigned as new collections at the end, so
            // the map shows exactly what this pass computed.
            var newPinsToDisplay = new List<PassengerAppMapPin>();
            var newMapElements = new List<DisplayableMapElement>();
            MapSpan? customMapSpan = null;

            // Pin for pickup address.
            if (UIMode is not PassengerAppEnumValues.OrderProcessTrackerViewUIMode.PassengerInCar
                && FromAddress?.Coordinates is not null)
            {
                // The ETA text is only computed when EstimatedArriveDate has a value; the pickup
                // pin is drawn either way.
                string imageText = "<1";
                if (EstimatedArriveDate.HasValue)
                {
                    // ToLocalTime converts the ETA before subtracting the current local time, and
                    // Convert.ToInt32 rounds to the nearest whole minute. Only values above 1
                    // replace "<1". For example, 1.4 minutes rounds to 1 and keeps "<1", 1.6
                    // minutes rounds to 2 and shows "2", and a past ETA keeps "<1".
                    var timeDifference = EstimatedArriveDate.Value.ToLocalTime() - DateTime.Now;
                    var timeInMinutes = Convert.ToInt32(timeDifference.TotalMinutes);
                    if (timeInMinutes > 1)
                    {
                        imageText = timeInMinutes.ToString();
                    }
                }

                // The pickup pin is drawn in every mode except PassengerInCar, and only when the
                // from address has coordinates.
                newPinsToDisplay.Add(new PassengerAppMapPin(CommonMobileEnumValues.MapPinType.FromAddress)
                {
                    Location = new Location(FromAddress.Coordinates.Latitude, FromAddress.Coordinates.Longitude),
                    Label = "",
                });
                if (LastKnownDriverLocation is not null && EstimatedArriveDate.HasValue)
                {
                    // The ETA bubble sits on the pickup point; its anchor depends on where the
                    // driver is relative to the pickup, so it is only added when a driver position
                    // and an ETA are known.
                    newPinsToDisplay.Add(new PassengerAppMapPin(CommonMobileEnumValues.MapPinType.Bubble)
                    {
                        Location = new Location(FromAddress.Coordinates.Latitude, FromAddress.Coordinates.Longitude),
                        Label = "",
                        Anchor = FromAddressBubbleHelper.GetBubblePinAnchorPoint(FromAddress, new Address
                        {
                            Coordinates = new GPSCoord(LastKnownDriverLocation.Latitude, LastKnownDriverLocation.Longitude)
                        }),
                        ImageSource = await FromAddressBubbleHelper.CreateImageSourceAsync(imageText, FromAddressString)
                    });
                }
            }

            // Pin for destination address.
            if (UIMode is not PassengerAppEnumValues.OrderProcessTrackerViewUIMode.ArrivingToPickupDestination
                && ToAddress?.Coordinates is not null)
            {
                // The destination pin is hidden while the driver is on the way to the pickup and
                // shown in every other mode.
                newPinsToDisplay.Add(new PassengerAppMapPin(CommonMobileEnumValues.MapPinType.ToAddress)
                {
                    Location = new Location(ToAddress.Coordinates.Latitude, ToAddress.Coordinates.Longitude),
                    Label = "",
                });
            }

            // Pin for driver location.
            if (LastKnownDriverLocation is not null)
            {
                // The vehicle pin is drawn whenever a driver position is known. It is rotated by
                // its bearing, or by 0 when none has been computed yet, and carries DriverId.
                newPinsToDisplay.Add(new PassengerAppMapPin(CommonMobileEnumValues.MapPinType.RideTracking_Vehicle)
                {
                    Location = LastKnownDriverLocation.ToPosition(),
                    Label = "",
                    Rotation = LastKnownDriverLocation.Bearing ?? 0,
                    DriverId = DriverId,
                });
            }

            // Pin and dotted line for customer's location.
            if (UIMode is PassengerAppEnumValues.OrderProcessTrackerViewUIMode.ArrivingToPickupDestination
                    or PassengerAppEnumValues.OrderProcessTrackerViewUIMode.DriverSearchInProgress
                && FromAddress?.Coordinates is not null
                && _lastKnownUserLocation is not null)
            {
                // The or-pattern binds inside the is-test, so this branch needs one of the two
                // modes plus a pickup coordinate and a user location. Whenever those hold, this
                // branch is taken, so the curve branch below runs only while no user location is
                // known.
                double distance = GPSHelper.CalculateDistanceFromCoordinate(
                    FromAddress.Coordinates.Latitude, FromAddress.Coordinates.Longitude,
                    _lastKnownUserLocation.Latitude, _lastKnownUserLocation.Longitude);
                // When the user is at least the threshold distance from the pickup, their pin and
                // a dashed line to the pickup are added and the view is fitted to those two
                // points. A closer user gets no pin or line, and the view is fitted to all pins
                // instead.
                if (distance >= PassengerAppConstans.TrackerMapPickupPointDisplayIfFarerThanInMeter)
                {
                    newPinsToDisplay.Add(new PassengerAppMapPin(CommonMobileEnumValues.MapPinType.User)
                    {
                        Location = _lastKnownUserLocation,
                        Label = "",
                    });
                    var positions = new List<Location>()
                    {
                        new Location(FromAddress.Coordinates.Latitude, FromAddress.Coordinates.Longitude),
                        new Location(_lastKnownUserLocation.Latitude, _lastKnownUserLocation.Longitude),
                    };
                    customMapSpan = MapHelper.CalculateMapSpanToDisplayAllCoordinates(positions,
                        null, 25);

                    // Dash count and line width differ by platform: 30 dashes of width 15 by
                    // default, 15 dashes of width 6 on iOS.
                    int dashCount = 30;
                    float lineWidth = 15;
                    if (DeviceInfo.Platform == DevicePlatform.iOS)
                    {
                        dashCount = 15;
                        lineWidth = 6;
                    }
                    newMapElements.AddRange(MapHelper.GetDashedPolyLineFromPositions(
                            new Location(FromAddress.Coordinates.Latitude, FromAddress.Coordinates.Longitude),
                             new Location(_lastKnownUserLocation.Latitude, _lastKnownUserLocation.Longitude),
                            Colors.Blue, lineWidth, dashCount).Select(z => new DisplayableMapElement()
                            {
                                MapElement = z,
                            }));
                }
                else
                {
                    // Calculate map width for newPinsToDisplay, which should contain pins for the driver, the from address (or user position), and the destination address.
                    customMapSpan = MapHelper.CalculateMapSpanToDisplayAllCoordinates(
                        newPinsToDisplay?.Select(z => z.Location).ToList(),
                        null, null);
                }
            }
            // Display pins and polylines for driver's destination after picking up the customer.
            else if (UIMode is PassengerAppEnumValues.OrderProcessTrackerViewUIMode.ArrivingToPickupDestination
                && FromAddress?.Coordinates is not null
                && LastKnownDriverLocation is not null)
            {
                // Fits the view to the pickup point and the driver and draws a curve between them.
                var positions = new List<Location>
                {
                    new Location(FromAddress.Coordinates.Latitude, FromAddress.Coordinates.Longitude),
                    LastKnownDriverLocation.ToPosition(),
                };
                customMapSpan = MapHelper.CalculateMapSpanToDisplayAllCoordinates(positions, null, 25);

                newMapElements.Add(new DisplayableMapElement()
                {
                    MapElement = MapHelper.GetCurveFromPositions(
                                    new Location(FromAddress.Coordinates.Latitude, FromAddress.Coordinates.Longitude),
                                    LastKnownDriverLocation.ToPosition(), null),
                });
            }
            // Display pins and polylines for driver drop off address.
            else if (this.UIMode is PassengerAppEnumValues.OrderProcessTrackerViewUIMode.PassengerInCar
                && ToAddress?.Coordinates is not null
                && this.LastKnownDriverLocation is not null)
            {
                // In the car, the view is fitted to the destination and the driver, and no line is
                // drawn.
                var positions = new List<Location>
                {
                    new Location (ToAddress.Coordinates.Latitude, ToAddress.Coordinates.Longitude),
                    this.LastKnownDriverLocation.ToPosition(),
                };
                customMapSpan = MapHelper.CalculateMapSpanToDisplayAllCoordinates(positions, null, 25);
            }
            else
            {
                // Calculate map width for newPinsToDisplay, which should contain pins for the driver, the from address (or user position), and the destination address.
                customMapSpan = MapHelper.CalculateMapSpanToDisplayAllCoordinates(
                    newPinsToDisplay?.Select(z => z.Location).ToList(),
                    null, null);
            }

            // A null span leaves the previous visible area unchanged.
            if (customMapSpan is not null)
            {
                SetCustomMapSpan(customMapSpan);
            }

            DisplayablePins = new ObservableCollection<PassengerAppMapPin>(newPinsToDisplay);
            DisplayableMapElements = new ObservableCollection<DisplayableMapElement>(newMapElements);
            // The loading indicator stays on until at least one pin or map element exists. An
            // empty pass, for example before any address has coordinates, turns it back on.
            IsMapLoading = !(newPinsToDisplay.Any() || newMapElements.Any());
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, "Could not Redraw pins on map, exception occured");
        }
    }
    #endregion

    #region Chat Logic

    private void CustomerRideLogic_TextMessageRecieved(Common.Chat.ChatMessage chatMessage)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(CustomerRideLogic_TextMessageRecieved)}: " +
                $"Method entered.");

            // If message is incoming, save the latest one.
            LastIncomingChatMessage = chatMessage.Direction is ChatMessageDirection.Incoming ? chatMessage.Text : null;
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(
                            ex,
                            $"Handling recieving chat message has failed. {nameof(chatMessage.MessageId)}={chatMessage.MessageId}");
        }

        // Logged after the try block, so it is written even when handling failed.
        MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(CustomerRideLogic_TextMessageRecieved)}: " +
            $"Method exited.");
    }

    /// <summary>
    /// An async void event handler. OpenInRideChat reports its own errors, and anything else thrown
    /// here is logged.
    /// </summary>
    private async void CustomerRideLogic_TextMessageOpened(Common.Chat.ChatMessage chatMessage)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(CustomerRideLogic_TextMessageOpened)}: " +
                $"Method entered.");

            // Opening a message notification goes straight to the chat page.
            await OpenInRideChat();
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(
                            ex,
                            $"Handling opening chat message has failed. {nameof(chatMessage.MessageId)}={chatMessage.MessageId}");
        }

        MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(CustomerRideLogic_TextMessageOpened)}: " +
            $"Method exited.");
    }

    private async void CustomerRideLogic_RateSetChanged(long rideId, string message)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(CustomerRideLogic_RateSetChanged)}: " +
                $"Method entered: {nameof(rideId)}={rideId}");

            // Events for another ride are logged and ignored, without exiting.
            if (rideId != RideId)
            {
                MobileLogger.Instance.LogWarning($"{nameof(OrderProcessTrackerViewModel)} at {nameof(CustomerRideLogic_RateSetChanged)}: " +
                    $"The recieved rideId not equals with the current RideId");
                return;
            }
            // Open popups are closed, and the current and previous rate sets are fetched before
            // the message is built. The alert is not awaited.
            await MopupService.Instance.PopAllAsync();
            var customerAPIService = Resolver.Resolve<CustomerAPIService>();
            var getRatesResult = await customerAPIService.GetCurrentAndLastRatesAsync();
            // messageBody is null when the rates request fails or either rate set is missing. The
            // alert is still shown with it.
            var messageBody = await HandleRateSetChangeAPIResponse(getRatesResult);
            DialogHelper.DisplayAlertDialog(
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OrderProcessTrackerViewModel_RateSetChangedTitle")!,
                    messageBody,
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK")!);
        }
        catch(Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                $"Could not display rate set change dialog. {nameof(rideId)}={rideId}",
                "RateSetChanged_MessageBody");
        }
        // Runs after the try/catch, so a matching rate change always leaves for the main screen
        // without a rating dialog, even when the dialog could not be shown.
        await ExitToMainScreenAsync(false, false);
        MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(CustomerRideLogic_RateSetChanged)}: " +
            $"Method finished.");
    }

    private static async Task<string?> HandleRateSetChangeAPIResponse(Entites.ApiResponses.GetCurrentAndLastRatesForCustomerAPIResponse ratesResponse)
    {
        // Returns null when the API handler reports failure or either rate set is missing.
        // ConfigureAwait(false) lets the rest run off the UI thread; from here on, only the
        // response, the logger and the translation manager are used.
        if (await APIResponseHandler.HandleApiResponse(ratesResponse).ConfigureAwait(false))
        {
            if (ratesResponse.Current is null)
            {
                MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(HandleRateSetChangeAPIResponse)}: " +
                    $"The returned current rate is null.");
                return null;
            }
            if (ratesResponse.Last is null)
            {
                MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(HandleRateSetChangeAPIResponse)}: " +
                    $"The returned last rate is null.");
                return null;
            }
            // The current set's currency is used for both the old and the new value.
            var _currency = ratesResponse.Current.Currency;
            string getLabelWithChangedData(string label, double oldValue, double newValue)
            {
                // Each label key is translated with $oldValue$ and $newValue$ replaced by value
                // and currency. For example, a fare base going from 2.5 to 3 with currency EUR
                // fills in "2.5 EUR" and "3 EUR".
                var dictionary = new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string, string>("$oldValue$", $"{oldValue} {_currency}"),
                    new KeyValuePair<string, string>("$newValue$", $"{newValue} {_currency}"),
                };
                return TranslationManager.InstanceInIOCContainer.GetTranslationWithReplacedVariablesForCurrentCulture(
                     label, dictionary);
            }

            var builder = new StringBuilder();

            // Ten labels are appended in a fixed order, each followed by a newline.
            builder.AppendLine(getLabelWithChangedData("RatesView_FareBaseChange", ratesResponse.Last.FareBase, ratesResponse.Current.FareBase));

            builder.AppendLine(getLabelWithChangedData("RatesView_LocalFeeChange", ratesResponse.Last.LocalFee, ratesResponse.Current.LocalFee));

            builder.AppendLine(getLabelWithChangedData("RatesView_LocalKmFeeChange", ratesResponse.Last.LocalKmFee, ratesResponse.Current.LocalKmFee));

            builder.AppendLine(getLabelWithChangedData("RatesView_LocalWaitFeeChange", ratesResponse.Last.LocalWaitFee, ratesResponse.Current.LocalWaitFee));

            builder.AppendLine(getLabelWithChangedData("RatesView_PeripheralFeeChange", ratesResponse.Last.PeripherialFee, ratesResponse.Current.PeripherialFee));

            builder.AppendLine(getLabelWithChangedData("RatesView_PeripheralKmFeeChange", ratesResponse.Last.PeripherialKmFee, ratesResponse.Current.PeripherialKmFee));

            builder.AppendLine(getLabelWithChangedData("RatesView_PeripheralWaitFeeChange", ratesResponse.Last.PeripherialWaitFee, ratesResponse.Current.PeripherialWaitFee));

            builder.AppendLine(getLabelWithChangedData("RatesView_RideRefusalPenaltyChange", ratesResponse.Last.RejectionFee, ratesResponse.Current.RejectionFee));

            builder.AppendLine(getLabelWithChangedData("RatesView_RideDeclinePenaltyChange", ratesResponse.Last.CancellationFee, ratesResponse.Current.CancellationFee));

            builder.AppendLine(getLabelWithChangedData("RatesView_DriverLatePenaltyChange", ratesResponse.Last.LateFee, ratesResponse.Current.LateFee));

            var returnString = builder.ToString();

            // Clear data for garbage collector
            builder.Clear();

            return returnString;
        }
        return null;
    }

    #endregion


    private void SetCustomMapSpan(MapSpan? mapSpanToSet)
    {
        try
        {
            // A null span is ignored, so the map keeps its last visible area.
            if (mapSpanToSet == null)
            {
                return;
            }

            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(SetCustomMapSpan)}: " +
                $"Setting Custom MapSpan on the Map. {nameof(mapSpanToSet)}: {mapSpanToSet?.ToDebugString()}");

            CustomMapSpan = mapSpanToSet;
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(OrderProcessTrackerViewModel)} at {nameof(SetCustomMapSpan)}: " +
                $"Could not set current mapspan to: {mapSpanToSet?.ToDebugString()}");
        }
    }

    private void SaveBoardingPosition()
    {
        try
        {
            // At most one boarding entry is saved per ride, and the driver's last position is used
            // as the boarding point.
            if (_isBoradingPositionAlreadySavedForRide)
            {
                return;
            }

            // Save boarding position
            if (_passengerPreferenceCache?.LastBoardingPositions?.Any(z => z.RideId == RideId) == true)
            {
                MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(SaveBoardingPosition)}: " +
                    $"Boarding position as been already saved for ride: {RideId}");
                _isBoradingPositionAlreadySavedForRide = true;
                return;
            }

            // Without a driver position nothing is saved and the flag stays false, so a later
            // PassengerOnBoard result can try again.
            if (LastKnownDriverLocation is null)
            {
                MobileLogger.Instance.LogWarning($"{nameof(OrderProcessTrackerViewModel)} at {nameof(SaveBoardingPosition)}: " +
                    $"The last known driver location is currently null, skipping adding board details");
                return;
            }

            // The cached list is copied, extended and assigned back as a whole. The flag is not
            // set here; the next call finds the new entry in the cache check above and sets it.
            List<TaxiBoardDetail> boardPositions = new();
            if (_passengerPreferenceCache.LastBoardingPositions != null)
            {
                boardPositions.AddRange(_passengerPreferenceCache.LastBoardingPositions);
            }

            boardPositions.Add(new TaxiBoardDetail()
            {
                BoardTime = DateTime.Now,
                Position = LastKnownDriverLocation.ToPosition(),
                RideId = RideId,
            });

            _passengerPreferenceCache.LastBoardingPositions = boardPositions;
            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(SaveBoardingPosition)}: " +
                $"The boarding detail has been successfully saved. Position: {LastKnownDriverLocation?.ToDebugString()}, RideId: {RideId}, BoardTime: {DateTime.Now}");
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(OrderProcessTrackerViewModel)} at {nameof(SaveBoardingPosition)}: " +
                $"Could not save boarding position, exception occured");
        }
    }

    private async Task GetDriverProfileImage()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(GetDriverProfileImage)}: " +
                $"Getting driver's profile image for ride: {RideId}");

            // Started from the DriverFirstName setter, without being awaited, whenever a new
            // non-null name arrives.
            var getImageResult = await _customerOrderApiService.GetDriverImageForRide(RideId);

            if (APIResponseHandler.HandleApiResponseWithoutUserDialog(getImageResult))
            {
                // A response without image data sets DriverImageSource to null. Otherwise
                // ImageLogic builds the source from the bytes.
                DriverImageSource = getImageResult.ImageData != null ? ImageLogic.GetProfileImageSourceFromByteArrayOrDefaultImage(getImageResult.ImageData) : null;

                MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(GetDriverProfileImage)}: " +
                    $"Driver's profile picture is set for ride: {RideId}");
            }
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(
                ex,
                $"{nameof(OrderProcessTrackerViewModel)} at {nameof(GetDriverProfileImage)}: " + $"Exception occured at downloading driver's profile picture.",
                "OrderProcessTrackerViewModelCouldNotGetDriverProfileImage");
        }
    }

    /// <summary>
    /// Calls the driver
    /// </summary>
    private void CallDriver()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(CallDriver)}: " +
                $"Calling driver");

            // DriverPhoneNumber comes from the last ride-state poll and may be null. Any failure
            // of the dialer goes to the runtime error handler.
            PhoneDialer.Open(DriverPhoneNumber);
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                $"{nameof(OrderProcessTrackerViewModel)} at {nameof(CallDriver)}: Exception occured at calling driver",
                "ErrorMessageOnCallDriver");
        }
    }

    private async Task OpenInRideChat()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(OpenInRideChat)}: " +
                                          $"Opening chat for ride");
            // The preview is cleared because the full conversation is about to open.
            LastIncomingChatMessage = null;
            // Passes the chat manager created in InitializeAsync, together with the driver id,
            // ride id and first name read from their backing fields at the time of the call.
            await Navigation.PushModalAsync<InRideChatViewModel>((vm, v) =>
                vm.Initialize(_passengerChatManager, _driverId, _rideId, _driverFirstName));
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(
                ex,
                $"{nameof(OrderProcessTrackerViewModel)} at {nameof(OpenInRideChat)}: " +
                $"Exception occured at calling driver",
                "ErrorMessageOnCallDriver");
        }
    }

    private async Task ChangeFromAddress()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(ChangeFromAddress)}: " +
                $"Trying to change from address from Order tracker");

            // Allowed only while searching for a driver or while the driver is on the way, per
            // CanChangeFromAddress.
            if (!CanChangeFromAddress)
                return;

            await Navigation?.PushModalAsync<AutoCompleteSelectorViewModel>((vm, v) =>
            {
                // The selector starts from the current pickup and the user's last location, whose
                // coordinates are null before the first location poll.
                vm.Initalize(address => OnAddressSelectedForFromAddressChange(address), FromAddress, _lastKnownUserLocation?.Latitude, _lastKnownUserLocation?.Longitude);
            })!;
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(
                ex,
                $"{nameof(OrderProcessTrackerViewModel)} at {nameof(ChangeFromAddress)}: Exception occured at from address change autocomplete display",
                "BirdieV2_OrderProcessTrackerViewModel_ChangeFromAddress_Error");
        }
    }

    private async Task OnAddressSelectedForFromAddressChange(AddressServiceArea? address)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(OnAddressSelectedForFromAddressChange)}: " +
                $"Address selected to change From address");

            // The mode is checked again because it can change while the selector is open, for
            // example when a poll reports PassengerOnBoard.
            if (!CanChangeFromAddress)
                return;

            // On success nothing local is updated; FromAddress changes only when a later
            // ride-state poll brings the new address through SetRideDetails. On failure the
            // selector is opened again without awaiting it.
            if (!await APIResponseHandler.HandleApiResponse(await _customerOrderApiService.ChangeAddressFromOnRide(address, RideId)))
            {
                MobileLogger.Instance.LogInfo($"{nameof(OrderProcessTrackerViewModel)} at {nameof(OnAddressSelectedForFromAddressChange)}: " +
                $"Failure when changing from address");

                ChangeFromAddress();
            }
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(
                ex,
                $"{nameof(OrderProcessTrackerViewModel)} at {nameof(OnAddressSelectedForFromAddressChange)}: Exception occured at from address change during ride",
                "BirdieV2_OrderProcessTrackerViewModel_ChangeFromAddress_Error");
        }
    }

    #region PropertyBindings

    /// <summary>
    /// Represents the current state of the orde process
    /// did the driver accepted the order or still search for one ?
    /// What should be displayed on the screen ?
    /// </summary>
    public PassengerAppEnumValues.OrderProcessTrackerViewUIMode UIMode
    {
        get => _uiMode;
        set
        {
            // Every flag derived from the mode is re-notified after each assignment, because
            // bindings to those computed properties have no other way to learn that their values
            // changed.
            SetProperty(ref _uiMode, value);
            NotifyPropertyChanged(nameof(NeedToDisplayDriverAvatar));
            NotifyPropertyChanged(nameof(NeedToDisplayDriverDetailsAndChat));
            NotifyPropertyChanged(nameof(IsInCallUIMode));
            NotifyPropertyChanged(nameof(IsChattingCallAndDeclineEnabled));
            NotifyPropertyChanged(nameof(IsChattingEnabled));
            NotifyPropertyChanged(nameof(CanChangeFromAddress));
        }
    }

    /// <summary>
    /// Shows whether the last ride state poll was successful.
    /// </summary>
    public bool LastPollWasSuccess
    {
        get => _lastPollWasSuccess;
        set
        {
            SetProperty(ref _lastPollWasSuccess, value);
        }
    }


    /// <summary>
    /// Id which represents the order process on the client service.
    /// Helps to poll the driver's state.
    /// </summary>
    public long RideId
    {
        get => _rideId;
        set
        {
            SetProperty(ref _rideId, value);
        }
    }

    /// <summary>
    /// Represents the driver's id on the client service
    /// </summary>
    public long? DriverId
    {
        get => _driverId;
        set
        {
            SetProperty(ref _driverId, value);
            // IsChattingEnabled depends on DriverId in ArrivingToPickupDestination mode, so it is
            // re-notified here.
            NotifyPropertyChanged(nameof (IsChattingEnabled));
        }
    }

    /// <summary>
    /// Represents the driver's rating which can be 1 - 5
    /// A double value used for showing fill starts instead of a starter rating control
    /// It can be half, 3 and half for example
    /// </summary>
    public double DriverRating
    {
        // Rounds to one decimal on read; for example, a stored 4.46 is shown as 4.5. The field
        // keeps the unrounded value.
        get => Math.Round(_driverRating, 1);
        set
        {
            SetProperty(ref _driverRating, value);
        }
    }

    /// <summary>
    /// The from address of the current ride.
    /// </summary>
    public Address? FromAddress
    {
        get => _fromAddress;
        set
        {
            SetProperty(ref _fromAddress, value);
            // The display string prefers the address name and otherwise asks AddressHelper for
            // area, street and number. A null address is passed to the helper as null.
            FromAddressString = value?.Name != null ? value.Name : AddressHelper.GetAreaAndStreetAndNumberString(value);
        }
    }
    /// <summary>
    /// Represents the address where the driver should drive to pick up the passenger
    /// </summary>
    public string? FromAddressString
    {
        get => _fromAddressString;
        set
        {
            SetProperty(ref _fromAddressString, value);
        }
    }

    /// <summary>
    /// Represents the address where the driver have to drive to after
    /// the pick up of the passenger
    /// </summary>
    public string? ToAddressString
    {
        get => _toAddressString;
        set
        {
            SetProperty(ref _toAddressString, value);
        }
    }

    /// <summary>
    /// The to address of the current ride.
    /// </summary>
    public Address? ToAddress
    {
        get => _toAddress;
        set
        {
            SetProperty(ref _toAddress, value);
            // Same rule as FromAddressString: the name if present, otherwise the helper's area,
            // street and number string.
            ToAddressString = value?.Name != null ? value.Name : AddressHelper.GetAreaAndStreetAndNumberString(value);
        }
    }

    /// <summary>
    /// A Date value represents the estimated arrive date. The date can be before or after the current date.
    /// </summary>
    public DateTime? EstimatedArriveDate
    {
        get => _estimatedArriveDate;
        set
        {
            SetProperty(ref _estimatedArriveDate, value);
            // EstimatedArriveDateString is computed from this value, so it is re-notified on every
            // change.
            NotifyPropertyChanged(nameof(EstimatedArriveDateString));
        }
    }

    /// <summary>
    /// A string value which represents the estmated arrive date,
    /// can be converted from <see cref="EstimatedArriveDate"/>
    /// </summary>
    public string? EstimatedArriveDateString
    {
        get
        {
            if (!EstimatedArriveDate.HasValue)
            {
                return null;
            }

            // Local ETA minus now, rounded to whole minutes. Below 1, including any past ETA, the
            // arrived text is shown; otherwise the minutes sit between two translated parts. For
            // example, 7.6 minutes ahead rounds to 8, while 0.4 rounds to 0 and shows the arrived
            // text. Exactly 1 minute shows "1" here, whereas the map bubble keeps "<1".
            var timeDifference = EstimatedArriveDate.Value.ToLocalTime() - DateTime.Now;


            var timeInMinutes = Convert.ToInt32(timeDifference.TotalMinutes);
            if (timeInMinutes < 1)
            {
                return TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_OrderProcessTracker_ArrivedDriver")!;
            }
            else
            {
                return $"{TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_OrderProcessTracker_ArrivedDateFirstPart")} {timeInMinutes} {TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_OrderProcessTracker_ArrivedDateSecondPart")}";
            }
        }
    }
    /// <summary>
    /// If tracking is available, this value used for showing the driver location pin if
    /// the driver is online and the order is in "active" state and not done yet.
    /// </summary>
    public DriverPosition? LastKnownDriverLocation
    {
        get => _lastKnownDriverLocation;
        set
        {
            SetProperty(ref _lastKnownDriverLocation, value);
        }
    }

    /// <summary>
    /// Represents the last known user's location
    /// </summary>
    public Location? LastKnownUserLocation
    {
        get => _lastKnownUserLocation;
        set
        {
            SetProperty(ref _lastKnownUserLocation, value);
        }
    }

    /// <summary>
    /// Represents the driver's first name which displayed on the UI.
    /// </summary>
    public string? DriverFirstName
    {
        get => _driverFirstName;
        set
        {
            // A changed, non-null name starts an unawaited fetch of the driver's image; a null or
            // unchanged name fetches nothing. The check runs before SetProperty, while the old
            // name is still in the field.
            if (value != null && _driverFirstName != value)
            {
                GetDriverProfileImage();
            }

            SetProperty(ref _driverFirstName, value);
            // DriverMessagedTitle is built from the first name, so it is re-notified here.
            NotifyPropertyChanged(nameof(DriverMessagedTitle));
        }
    }

    /// <summary>
    /// Represents the driver's license plate number which displayed on the UI.
    /// </summary>
    public string? DriverPlateNumber
    {
        get => _driverPlateNumber;
        set
        {
            SetProperty(ref _driverPlateNumber, value);
        }
    }

    /// <summary>
    /// Represents the driver's car details which displayed on the UI.
    /// Something like 'Blue volvo V70'
    /// </summary>
    public string? DriverCarDetails
    {
        get => _driverCarDetails;
        set
        {
            SetProperty(ref _driverCarDetails, value);
        }
    }

    /// <summary>
    /// Represents the driver's phone number
    /// used for calling the driver if order is in 'in progress' state.
    /// </summary>
    public string? DriverPhoneNumber
    {
        get => _driverPhoneNumber;
        set
        {
            SetProperty(ref _driverPhoneNumber, value);
        }
    }

    /// <summary>
    /// Represents the driver's image shown on the UI
    /// </summary>
    public ImageSource? DriverImageSource
    {
        get => _driverImageSource;
        set
        {
            SetProperty(ref _driverImageSource, value);
        }
    }

    /// <summary>
    /// Replaced as a whole by RedrawPinsByUIMode rather than edited in place.
    /// </summary>
    public ObservableCollection<PassengerAppMapPin>? DisplayablePins
    {
        get => _displayablePins;
        set
        {
            SetProperty(ref _displayablePins, value);
        }
    }

    public ObservableCollection<DisplayableMapElement>? DisplayableMapElements
    {
        get => _displayableMapElements;
        set
        {
            SetProperty(ref _displayableMapElements, value);
        }
    }

    /// <summary>
    /// Represent a custom map span which are used to set the map's visible rectangle
    /// </summary>
    public MapSpan? CustomMapSpan
    {
        get => this._customMapSpan;
        set
        {
            SetProperty(ref _customMapSpan, value);
        }
    }

    /// <summary>
    /// If the signalr connection is available. Should always do a poll if not.
    /// </summary>
    public bool IsSignalRAvailable
    {
        get => _isSignalRAvailable;
        set
        {
            SetProperty(ref _isSignalRAvailable, value);
        }
    }

    /// <summary>
    /// Indicates whether driver calling functionality is available. Should be available if there is a driver.
    /// </summary>
    public bool IsCallingAvailable
    {
        get => _isCallingAvailable;
        set
        {
            SetProperty(ref _isCallingAvailable, value);
        }
    }

    /// <summary>
    /// Represents wether the driver avatar will be displayed in orderprocesstracker's driver info section
    /// </summary>
    public bool NeedToDisplayDriverAvatar
    {
        get
        {
            // True for every mode except DriverSearchInProgress and LoadingDetails. A mode not
            // listed also yields true.
            switch (UIMode)
            {
                case PassengerAppEnumValues.OrderProcessTrackerViewUIMode.ArrivingToPickupDestination:
                    return true;

                case PassengerAppEnumValues.OrderProcessTrackerViewUIMode.DriverSearchInProgress:
                    return false;

                case PassengerAppEnumValues.OrderProcessTrackerViewUIMode.IncomingCall:
                    return true;

                case PassengerAppEnumValues.OrderProcessTrackerViewUIMode.OutgoingCall:
                    return true;

                case PassengerAppEnumValues.OrderProcessTrackerViewUIMode.InCall:
                    return true;

                case PassengerAppEnumValues.OrderProcessTrackerViewUIMode.LoadingDetails:
                    return false;

                case PassengerAppEnumValues.OrderProcessTrackerViewUIMode.PassengerInCar:
                    return true;
            }
            return true;
        }
    }

    /// <summary>
    /// Represents wether the driver details will be displayed in orderprocesstracker's driver info section
    /// </summary>
    public bool NeedToDisplayDriverDetailsAndChat
    {
        get
        {
            // True only in ArrivingToPickupDestination and PassengerInCar. A mode not listed
            // yields false.
            switch (UIMode)
            {
                case PassengerAppEnumValues.OrderProcessTrackerViewUIMode.ArrivingToPickupDestination:
                    return true;

                case PassengerAppEnumValues.OrderProcessTrackerViewUIMode.DriverSearchInProgress:
                    return false;

                case PassengerAppEnumValues.OrderProcessTrackerViewUIMode.IncomingCall:
                    return false;

                case PassengerAppEnumValues.OrderProcessTrackerViewUIMode.OutgoingCall:
                    return false;

                case PassengerAppEnumValues.OrderProcessTrackerViewUIMode.InCall:
                    return false;

                case PassengerAppEnumValues.OrderProcessTrackerViewUIMode.LoadingDetails:
                    return false;

                case PassengerAppEnumValues.OrderProcessTrackerViewUIMode.PassengerInCar:
                    return true;
            }
            return false;
        }
    }

    public bool IsInCallUIMode => UIMode is PassengerAppEnumValues.OrderProcessTrackerViewUIMode.IncomingCall
        or PassengerAppEnumValues.OrderProcessTrackerViewUIMode.OutgoingCall
        or PassengerAppEnumValues.OrderProcessTrackerViewUIMode.InCall;

    /// <summary>
    /// Whether the from accress may be changed from the order process tracker
    /// </summary>
    public bool CanChangeFromAddress => UIMode is PassengerAppEnumValues.OrderProcessTrackerViewUIMode.DriverSearchInProgress
        or PassengerAppEnumValues.OrderProcessTrackerViewUIMode.ArrivingToPickupDestination;

    /// <summary>
    /// Whether the chatting is available or not. 
    /// </summary>
    public bool IsChattingEnabled => UIMode switch
    {
        PassengerAppEnumValues.OrderProcessTrackerViewUIMode.ArrivingToPickupDestination => DriverId.HasValue,
        PassengerAppEnumValues.OrderProcessTrackerViewUIMode.DriverSearchInProgress => false,
        PassengerAppEnumValues.OrderProcessTrackerViewUIMode.IncomingCall => false,
        PassengerAppEnumValues.OrderProcessTrackerViewUIMode.InCall => false,
        PassengerAppEnumValues.OrderProcessTrackerViewUIMode.OutgoingCall => false,
        PassengerAppEnumValues.OrderProcessTrackerViewUIMode.LoadingDetails => false,
        PassengerAppEnumValues.OrderProcessTrackerViewUIMode.PassengerInCar => false,
        _ => false,
    };

    /// <summary>
    /// Whether the chat and call functionalites are available or not
    /// </summary>
    public bool IsChattingCallAndDeclineEnabled => UIMode switch
    {
        PassengerAppEnumValues.OrderProcessTrackerViewUIMode.ArrivingToPickupDestination => true,
        PassengerAppEnumValues.OrderProcessTrackerViewUIMode.DriverSearchInProgress => false,
        PassengerAppEnumValues.OrderProcessTrackerViewUIMode.IncomingCall => false,
        PassengerAppEnumValues.OrderProcessTrackerViewUIMode.InCall => false,
        PassengerAppEnumValues.OrderProcessTrackerViewUIMode.OutgoingCall => false,
        PassengerAppEnumValues.OrderProcessTrackerViewUIMode.LoadingDetails => false,
        PassengerAppEnumValues.OrderProcessTrackerViewUIMode.PassengerInCar => false,
        _ => false,
    };

    /// <summary>
    /// ChangeUIMode sets this back to false on every actual mode change.
    /// </summary>
    public bool IsExpanded
    {
        get => _isExpanded;
        set
        {
            SetProperty(ref _isExpanded, value);
        }
    }

    /// <summary>
    /// Starts true from the constructor and is recomputed at the end of every successful redraw.
    /// </summary>
    public bool IsMapLoading
    {
        get => _isMapLoading;
        private set
        {
            SetProperty(ref _isMapLoading, value);
        }
    }

    /// <summary>
    /// Joins the first name, a space and a translated suffix. With no name, the title starts with a
    /// space.
    /// </summary>
    public string DriverMessagedTitle => DriverFirstName + " " + 
        TranslationManager.InstanceInIOCContainer
        .GetTranslationByKeyForCurrentCulture("BirdieV2_OrderProcessTracker_LastMessageTitleEnd");

    /// <summary>
    /// Set only inside this class, by the chat handlers, and cleared when the passenger boards or
    /// the chat page opens.
    /// </summary>
    public string? LastIncomingChatMessage
    {
        get => _lastIncomingChatMessage;
        private set => SetProperty(ref _lastIncomingChatMessage, value);
    }

    #endregion PropertyBindings
}
