/*
 * Sets up and runs the passenger main screen: the constructor resolves services, and Initalize
 * loads payment, ability, favourite and ride data, fills in profile details and centres the map on
 * the best location it can find. If asked to and location permission is granted, a dispatcher
 * timer then keeps recentring the map on the stored GPS position while _isGpsCorrectionActive is
 * true. Offer-update polling is registered with PollFactory under the Guid held in
 * _getOfferUpdatesPollTaskIdentifier, which each poll result checks before merging availability
 * into AvailableOffers under _offerLockObject. Back presses step the UI mode back, and the first
 * appearance checks for pending payments.
 */
using QuateRen.PelraNex.Mobile.Common.Cache;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Factory;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Constans;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase;
using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;

using QuateRen.PelraNex.ServiceData.DTOs;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations.GetOfferUpdates;

using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls.Maps;
using Microsoft.Maui.Storage;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Maps;
using Plugin.FirebasePushNotifications;
using System;

using System.Collections.ObjectModel;

using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Threading.Tasks;
using System.Timers;

using Location = Microsoft.Maui.Devices.Sensors.Location;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;

/// <summary>
/// ViewModel for the MainScreen.xaml
/// </summary>
public partial class MainScreenViewModel : ViewModel
{
    #region Fields

    private object _reverseGeocodingLock = new();

    private Location _lastReverseGeocodedPosition = new Location(-1, -1); // Initial value to ensure the first reverse geocoding

    private Location _requestedPositionToGeocode = new(-1, -1); // Initial value to ensure the first reverse geocoding



    /// <summary>
    /// <para>We keep in this variable track when was the last time when a map move was requested</para>
    /// <para>The map may initiate multiple requests to reverse geocode the map, for example when mapCenter is in progress of changing, before finalizing its position</para>
    /// <para>This is usually the last invocation</para>
    /// </summary>
    private DateTime _lastMapMoveRequested = DateTime.MinValue;


    /// <summary>
    /// <para>
    /// This field is responsible for determining whether GPS correction is enabled or not.
    /// If set to true, the application will continuously check the current GPS position and refresh the map position accordingly.
    /// If set to false, the application will not refresh the map position based on the current GPS position.
    /// </para>
    /// </summary>
    private bool _isGpsCorrectionActive = true;

    /// <summary>
    /// Sometimes the gps caching does not work properly, resulting in a case when the caching is stops userselection for the intial position
    /// This logic prevents the gps caching for a duration within the gps caching is active, this can result correct one time gps value, if the cache is working properly, and this does not interfere with real-time gps caching
    /// </summary>
    private byte _preventStopGpsCorrectionInSeconds = 5;


    /// <summary>
    /// Lock held in OnPollOfferUpdatesFinished while SelectedOffer is checked and AvailableOffers
    /// entries are updated, so both happen as one step for each poll result.
    /// </summary>
    private readonly object _offerLockObject = new();

    public Command ReorderLastOrderedCommand
    {
        // Built on first get through ??= and cached in _reorderLastOrderedCommand, so every later
        // get returns the same Command instance.
        get => _reorderLastOrderedCommand ??= new Command(() =>
        {
            // Takes the destination of the first PreviousRides entry. A null or empty list, or a
            // null ToAddress, yields null and the command does nothing.
            var fromAddress = PreviousRides?.FirstOrDefault()?.ToAddress;


            if (fromAddress is not null)
            {
                // The current FromAddress stays the pickup point, and the earlier ride's
                // destination becomes the new second address.
                OnRoutePlannerAddressesChanged(FromAddress, new UIAddress(fromAddress));
            }


        });
    }

    public Command<PreviousRideElement> SelectPreviousAddressCommand
    {
        // Same lazy caching as above. The parameter is the tapped PreviousRideElement.
        get => _selectPreviousAddressCommand ??= new Command<PreviousRideElement>((prev) =>
        {
            // A null element or one without a ToAddress is ignored, so a tap on an incomplete
            // entry changes nothing.
            if (prev?.ToAddress is not null)
            {
                OnRoutePlannerAddressesChanged(FromAddress, new UIAddress(prev.ToAddress));
            }
        });
    }

    public Command MasterOpenPreordersCommand
    {
        // Cached after the first get, like the other commands.
        get => _masterOpenPreordersCommand ??= new Command(() =>
        {
            OpenPreordersModal();
        });
    }
    #endregion Fields



    #region Constructor

    public MainScreenViewModel()
    {
        // The mode is set before any service is resolved, so the screen starts in address
        // selection whatever happens later.
        UIMode = PassengerAppEnumValues.MainScreenViewUIMode.AddressSelecting;


        // Each service comes from the Resolver container here. Every method below reaches them
        // through these fields.
        _customerApiService = Resolver.Resolve<CustomerAPIService>();
        _customerOrderApiService = Resolver.Resolve<CustomerOrderAPIService>();
        _paymentAPIService = Resolver.Resolve<PaymentAPIService>();
        _locationManager = Resolver.Resolve<LocationManager>();
        _mapAPIService = Resolver.Resolve<MapAPIService>();
        _runtimeCache = Resolver.Resolve<RuntimeCache>();
        _deviceManager = Resolver.Resolve<DeviceManager>();
        _passengerAppPreferenceCache = Resolver.Resolve<PassengerAppPreferenceCache>();
        _permissionManager = Resolver.Resolve<PermissionPluginManager>();

        // Platform helpers come from DependencyService's global instances rather than from
        // Resolver.
        _toastDisplayer = DependencyService.Get<IToastDisplayer>(DependencyFetchTarget.GlobalInstance);


        Version = DependencyService.Get<IPlatformSpecificFunctions>(DependencyFetchTarget.GlobalInstance).GetAppVersionNumber();

        DeviceId = DependencyService.Get<IPlatformSpecificFunctions>(DependencyFetchTarget.GlobalInstance).GetDeviceUniqueIdentifier();

        // Starts true. Only the poll failure and exception callbacks below set it to false.
        LastPollWasSuccess = true;

        // Initial count 1 and maximum 1, so at most one caller can hold it at a time.
        _fromAddressPredictionSetterSemaphore = new(1, 1);
    }

    public Task Initalize()
    {
        // Plain entry point: the map is positioned once and no GPS correction timer is started.
        return Initalize(isGpsCorrectionEnabled: false);
    }


    public Task InitializeWithGpsCorrection()
    {
        // Same as Initalize(), but asks for the GPS correction timer to be started as well.
        return Initalize(isGpsCorrectionEnabled: true);
    }

    /// <summary>
    /// This function intializes the view model
    /// </summary>
    /// <returns></returns>
    public async Task Initalize(bool isGpsCorrectionEnabled)
    {
        MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(Initalize)}: Initalizing {nameof(MainScreenViewModel)}.");

        // The data loads that follow are started without await, so they run on while this method
        // carries on to locate the map. Their completion and exceptions are not observed here.
        RefreshPaymentModes();

        SetAvailableAbilitiesFromLocalDatabaseAsync();

        SetAvailableFavouritePlacesFromLocalDatabaseAsync();


        GetPreviousRidesFromServerAsync();

        // get the profile picture
        if (File.Exists(PassengerAppConstans.ProfilePicturePath))
        {
            ProfileImage = PassengerAppConstans.ProfilePicturePath;
        }
        else
        {
            ProfileImage = null;
        }

        FirstName = _passengerAppPreferenceCache.FirstName;
        LastName = _passengerAppPreferenceCache.LastName;


        UpdateCurrentTariff();

        // Fallback chain for the first map centre: the last known location, then a fresh
        // Best-accuracy fix allowed one second, then GetInitialPosition.
        Location lastKnownLocation = await _locationManager.GetLastKnownLocation();
        lastKnownLocation ??= await _locationManager.GetCurrentLocationAsync(GeolocationAccuracy.Best, TimeSpan.FromSeconds(1));

        // Reached only when both location calls gave null, for example when location is off or no
        // fix arrived within the second.
        if (lastKnownLocation == null)
        {
            var initialPosition = GetInitialPosition();
            lastKnownLocation = new Location(initialPosition.Latitude, initialPosition.Longitude);
        }

        // The map is moved before IsPassengerPositionInitialized is set, so anything reading the
        // flag sees an already centred map.
        MoveMapCenterTo(new GPSCoord(lastKnownLocation.Latitude, lastKnownLocation.Longitude));
        IsPassengerPositionInitialized = true;


        // The permission check is awaited only when correction was requested, because && stops at
        // a false flag. Without the permission no timer is started.
        if (isGpsCorrectionEnabled && await _permissionManager.IsPermissionGranted<Permissions.LocationWhenInUse>())
        {
            StartGpsCorrection();
        }

        // Until the user picks abilities or writes a note, the summary shows this translated
        // placeholder.
        AbilityAndNoteToDriver = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_MainScreen_EmptyAbilityAndNote");
    }

    public override void Subscribe()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(Subscribe)}: Method entered");
            // Any exception from the base subscription or the badge refresh is logged and
            // swallowed, so subscribing never throws to the caller.
            base.Subscribe();
            // Skipped when BadgeManager is null. The refresh is started without await, so this
            // method does not wait for the counters.
            BadgeManager?.RefreshCountersAsync();
            MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(Subscribe)}: Method finished");
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(MainScreenViewModel)} at {nameof(Subscribe)}: Exceptionn occured on subscribe");
        }
    }


    private Location GetInitialPosition()
    {
        // Used only when no device location could be obtained during initialisation.
        var methodLogPrefix = $"{nameof(MainScreenViewModel)} at {nameof(GetInitialPosition)}";

        MobileLogger.Instance.LogInfo($"{methodLogPrefix}: Method entered.");

        var passengerAppPreferenceCache = Resolver.Resolve<PassengerAppPreferenceCache>();

        // The default comes from the preference cache's configured map centre.
        var position = new Location(passengerAppPreferenceCache.DefaultMapCenterCoordinateLatitude, passengerAppPreferenceCache.DefaultMapCenterCoordinateLongitude);

        // Any non-null CustomMapSpan replaces the configured default with its centre.
        if (CustomMapSpan != null!)
        {
            position = new Location(CustomMapSpan.Center.Latitude, CustomMapSpan.Center.Longitude);
        }


        MobileLogger.Instance.LogInfo($"{methodLogPrefix}: Method finished, {nameof(position)}={position}");

        return position;
    }



    #endregion Constructor





    #region Gps Correction





    // This must not be in async call
    private void StartGpsCorrection()
    {
        // Variables to access to the outer scope
        var isExecuting = false;
        // These locals are captured by the timer callback, so all ticks share them: isExecuting,
        // the lock, the start time and the moment the tick rate is next lowered.
        var executionLock = new object();
        var now = DateTime.Now;
        // Set 1500 ms after start. The iOS-only stop time is 2 s after start, so on iOS the rate
        // can be lowered only within the half-second between them.
        var pollFrequencyLowerageTime = (DateTime?)now.AddMilliseconds(1500);

        // iOS sometimes makes issues like this does not work properly
        DateTime? endOfPollingTime = DeviceInfo.Platform == DevicePlatform.iOS ? now.AddSeconds(2) : null;
        // On a thread with no dispatcher nothing is started and correction is silently skipped.
        var dispatcher = Dispatcher.GetForCurrentThread();

        if (dispatcher is null)
        {
            return;
        }

        // MAUI's StartTimer calls this every 500 ms while it returns true and stops the loop once
        // it returns false.
        dispatcher.StartTimer(TimeSpan.FromMilliseconds(500), () =>
        {
            // Local to each tick and assigned only in the frequency-lowering branch, where it
            // becomes the replacement timer.
            IDispatcherTimer dispatcherTimer = null!;

            // Check whether the operation can start
            lock (executionLock)
            {
                // Re-entrancy guard: a tick that finds the previous tick still running skips its
                // work but keeps the loop alive.
                if (isExecuting)
                {
                    MobileLogger.Instance.LogInfo("MainScreenViewModel at StartGpsCorrection: dispathcer is execution already, returning");
                    return true;
                }

                var methodLogPrefix = $"{nameof(MainScreenViewModel)} at {nameof(StartGpsCorrection)}";


                // Correction is off. On iOS the loop either ends or hands over to a slower timer.
                // On other platforms endOfPollingTime is null, so the loop keeps ticking and
                // logging. Example on iOS: correction switched off at 0.6 s, so the tick near 1.0
                // s returns true, and the first tick after 1.5 s but before 2.0 s swaps timers.
                if (!_isGpsCorrectionActive)
                {
                    if (endOfPollingTime is not null)
                    {
                        // Past the iOS end time, returning false ends the StartTimer loop.
                        if (DateTime.Now > endOfPollingTime.Value)
                        {
                            MobileLogger.Instance.LogInfo($"{methodLogPrefix}: Stopping dispatcher");

                            dispatcherTimer?.Stop();

                            return false;
                        }
                        else
                        {
                            // We need to lower the polling frequency

                            if (pollFrequencyLowerageTime is not null && DateTime.Now > pollFrequencyLowerageTime.Value)
                            {
                                pollFrequencyLowerageTime = DateTime.Now.AddMilliseconds(1500);
                                dispatcherTimer?.Stop();

                                dispatcherTimer = null!;

                                var dispatcher = Dispatcher.GetForCurrentThread();

                                if (dispatcher is not null)
                                {
                                    dispatcherTimer = dispatcher.CreateTimer();
                                    dispatcherTimer.Interval = TimeSpan.FromMilliseconds(500);
                                    // The replacement timer's ticks call GpsCorrectionTick, which
                                    // moves the map without checking _isGpsCorrectionActive.
                                    dispatcherTimer.Tick += GpsCorrectionTick;
                                    dispatcherTimer.Start();

                                    // Returning false ends the original StartTimer loop once the
                                    // replacement timer is running.
                                    return false;
                                }
                                else
                                {
                                    MobileLogger.Instance.LogError($"{methodLogPrefix}: could not get dispatcher for current thread, could not lower frequency of dispatchertimer");
                                }

                            }
                            else
                            {
                                MobileLogger.Instance.LogInfo($"{methodLogPrefix}: Logic not run: _isGpsCorrectionActive is false");
                                return true;
                            }



                        }


                    }
                    else
                    {
                        MobileLogger.Instance.LogInfo($"{methodLogPrefix}: endOfPollingTime was null");
                        return true;
                    }



                    // Reached only when no dispatcher was available for the replacement timer. The
                    // original loop then keeps running.
                    MobileLogger.Instance.LogInfo($"{methodLogPrefix}: Logic not run: _isGpsCorrectionActive is false");
                    return true;
                }




                // Set and cleared inside the same lock, so the map move below counts as part of
                // the guarded section.
                isExecuting = true;



                // Reads the stored position rather than asking for a new fix, so each tick stays
                // cheap.
                var currentPosition = _locationManager.GetLastStoredPosition();

                MobileLogger.Instance.LogInfo($"{methodLogPrefix}: position {currentPosition}");


                // A null stored position leaves the map where it is until a later tick.
                if (currentPosition is not null)
                {
                    MoveMapCenterTo(currentPosition);
                }

                isExecuting = false;

                return true;
            }




        });
    }


    /// <summary>
    /// Tick of the slower GPS correction timer: moves the map to the last stored position.
    /// </summary>
    private void GpsCorrectionTick(object? sender, EventArgs e)
    {
        // Runs every 500 ms on the timer created in the frequency-lowering branch of
        // StartGpsCorrection.
        MoveMapCenterTo(_locationManager.GetLastStoredPosition());
    }

    private void StartOfferUpdatePolling()
    {
        try
        {
            // A null identifier means no offer poll is registered. This is the only branch that
            // creates one.
            if (_getOfferUpdatesPollTaskIdentifier is null)
            {

                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(StartOfferUpdatePolling)}: Creating {nameof(PollFactory)} task for OfferUpdates polling. Address: {FromAddress?.ToDebugString()}, {nameof(SelectedAllAbilityIDs)}: {SelectedAllAbilityIDs?.ToDebugString()}");

                // The threshold is the configured refresh seconds times 1000; for example, 5 s
                // gives a 5000 ms polling threshold. A null FromAddress throws here, and the catch
                // below logs it.
                var task = PollFactory.CreatePollFactoryTask(
                    pollingThresholdInMilisec: _passengerAppPreferenceCache.LightWeightOfferRefreshTimeInSec * 1000,
                    OnOfferUpdatePolling,
                    OnPollOfferUpdatesFinished,
                    OnPollOfferUpdatesException,
                    parameters: [FromAddress.Address, SelectedAllAbilityIDs, FromAddress.PointOfInterestId]);

                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(StartOfferUpdatePolling)}: Adding {nameof(PollFactory)} task for OfferUpdates polling to the {nameof(PollFactory)}.");

                // The returned Guid marks polling as active. Stop clears it, and result callbacks
                // check it.
                _getOfferUpdatesPollTaskIdentifier = PollFactory.AddPollTask(task);


            }
            else
            {
                MobileLogger.Instance.LogError($"{nameof(MainScreenViewModel)} at {nameof(StartOfferUpdatePolling)}: {nameof(_getOfferUpdatesPollTaskIdentifier)} was not null. Value: {_getOfferUpdatesPollTaskIdentifier}.");


                // Restart path: the old task is removed and the identifier cleared, so the
                // recursive call takes the creation branch with the current address and abilities.
                StopOfferUpdatePolling();
                StartOfferUpdatePolling();
            }
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(MainScreenViewModel)} at {nameof(StartOfferUpdatePolling)}: Exception occured at initializing poll tasks");
        }
    }



    private Task<IPollFactoryResult> OnOfferUpdatePolling(params object[] parameters)
    {
        // Ignores the parameters passed in and rereads FromAddress and SelectedAllAbilityIDs on
        // each poll, so changes made after registration are picked up.
        return CustomerRideLogic.PollOfferUpdates([FromAddress.Address, SelectedAllAbilityIDs, FromAddress.PointOfInterestId]);
    }

    private void StopOfferUpdatePolling()
    {
        try
        {
            if (_getOfferUpdatesPollTaskIdentifier is not null)
            {
                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(StopOfferUpdatePolling)}: Stopping poll with id: {nameof(_getOfferUpdatesPollTaskIdentifier)}: '{_getOfferUpdatesPollTaskIdentifier}'.");


                // The identifier is cleared only after removal succeeds. If removal throws, it
                // stays set and the catch below logs the exception.
                PollFactory.RemovePollTask((Guid)_getOfferUpdatesPollTaskIdentifier);
                _getOfferUpdatesPollTaskIdentifier = null;
            }
            else
            {
                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(StopOfferUpdatePolling)}: _getOfferUpdatesPollTaskIdentifier was null.");
            }
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(MainScreenViewModel)} at {nameof(StopOfferUpdatePolling)}: Exception occured at stopping poll tasks");
        }

    }

    private void OnPollOfferUpdatesFinished(IPollFactoryResult result)
    {
        try
        {
            // Results that arrive after StopOfferUpdatePolling are dropped, so a stopped poll
            // cannot change the offers.
            if (_getOfferUpdatesPollTaskIdentifier is null)
            {
                return;
            }

            // The as cast yields null for any other result type.
            var pollResult = result as GetOfferUpdatesAPIResponse;


            if (APIResponseHandler.HandleApiResponseWithoutUserDialog(pollResult))
            {
                // Any handled response counts as success, even one with no offers.
                LastPollWasSuccess = true;

                // A null or empty Offers list leaves AvailableOffers and the selection untouched.
                if (pollResult.Offers is not null && pollResult.Offers.Any())
                {

                    lock (_offerLockObject)
                    {
                        if (SelectedOffer is not null)
                        {
                            // The selected offer counts as gone when no returned offer has its
                            // DriverAbilityId, or when one with that id is unavailable. Example:
                            // with ability 3 selected, offers [1 available, 3 unavailable] or [1,
                            // 2] both trigger SetSelectedOfferNoAvailable.
                            if (pollResult.Offers.Count(x => x.DriverAbilityId == SelectedOffer.DriverAbilityId) == 0 ||
                                pollResult.Offers.Any(x => x.DriverAbilityId == SelectedOffer.DriverAbilityId && !x.IsAvailable))
                            {
                                // It means that MainScreenViewModel at OnPollOfferUpdatesFinished: Selected offer is no longery available, updating offers.
                                SetSelectedOfferNoAvailable(true);
                            }
                        }



                        // Merges by DriverAbilityId. Null entries and ids not already in
                        // AvailableOffers are skipped, only the first match is updated, and no
                        // offers are added or removed.
                        foreach (var offer in pollResult.Offers)
                        {
                            if (offer is not null)
                            {
                                var matchingAbility = AvailableOffers.FirstOrDefault(x => x.DriverAbilityId == offer.DriverAbilityId);

                                if (matchingAbility is not null)
                                {
                                    matchingAbility.IsAvailable = offer.IsAvailable;
                                    // The server's EstimatedTimeInSec is stored as the offer's
                                    // OfferedTimeInSec.
                                    matchingAbility.OfferedTimeInSec = offer.EstimatedTimeInSec;
                                }
                            }
                        }
                    }




                }
            }
            else
            {
                // Failure path. pollResult may be null here, hence the null-conditional in the log
                // message.
                LastPollWasSuccess = false;
                MobileLogger.Instance.LogError($"{nameof(MainScreenViewModel)} at {nameof(OnPollOfferUpdatesFinished)}: Poll offer updates failed. {nameof(pollResult.ErrorMessage)}: {pollResult?.ErrorMessage}");
            }
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(MainScreenViewModel)} at {nameof(OnPollOfferUpdatesFinished)}: Could not handle poll offer update, exception occured");
        }

    }

    private void OnPollOfferUpdatesException()
    {
        // Called by PollFactory when a poll throws. It records the failure in the same flag a
        // failed response sets.
        LastPollWasSuccess = false;
        MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OnPollOfferUpdatesException)}: Exception occured at polling offer updates");
    }



    #endregion Gps Corrction





    #region Events / Callbacks

    /// <summary>
    /// async void, so every exception must be handled inside. The catch passes them to
    /// CommonRuntimeErrorHandler with a screen-specific key.
    /// </summary>
    private async void OnBackButtonPressed()
    {

        try
        {
            // Called on every back press, whatever the mode, before the mode is inspected.
            StopGpsCorrection();
            MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OnBackButtonPressed)}: Handling back button press on {nameof(MainScreenViewModel)}. {nameof(UIMode)}: {UIMode}");

            // If we are on the first posible UIMode, then we show exit dialog
            switch (UIMode)
            {
                case PassengerAppEnumValues.MainScreenViewUIMode.AddressSelecting:
                case PassengerAppEnumValues.MainScreenViewUIMode.OutOfServiceArea:
                    // The application exits when the dialog returns false, that is, on the choice
                    // labelled by the ButtonExitApplicationNow key. The other answer leaves the
                    // screen as it is.
                    if (!await DialogHelper.DisplayYesNoDialog(
                            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("TitleAreYouSureYouWantToExit"),
                            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BodyAreYouSureYouWantToExit"),
                            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ButtonImStayingToOrderTaxi"),
                            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ButtonExitApplicationNow")))
                    {
                        MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OnBackButtonPressed)}: The user choosed to exit the application, from {UIMode}, after confirming it.");

                        _deviceManager.ExitApplication();
                    }

                    break;

                // Going back from car selection drops the destination, collapses the summary and
                // recentres the map on the pickup address.
                case PassengerAppEnumValues.MainScreenViewUIMode.CarTypeSelector:
                    OrderSummaryIsExpanded = false;
                    ChangeUIMode(PassengerAppEnumValues.MainScreenViewUIMode.AddressSelecting);

                    ToAddress = null;
                    MoveMapCenterTo(FromAddress);
                    break;

                // The payment and voucher modes each step back one level without clearing any
                // data.
                case PassengerAppEnumValues.MainScreenViewUIMode.PaymentSelector:
                    ChangeUIMode(PassengerAppEnumValues.MainScreenViewUIMode.CarTypeSelector);
                    break;

                case PassengerAppEnumValues.MainScreenViewUIMode.VoucherSelector:
                    ChangeUIMode(PassengerAppEnumValues.MainScreenViewUIMode.PaymentSelector);
                    break;

                default:
                    // Any other mode only logs a warning, so the back press has no effect there.
                    MobileLogger.Instance.LogWarning($"{nameof(MainScreenViewModel)} at {nameof(OnBackButtonPressed)}: Unhandled {nameof(UIMode)}: {UIMode}");
                    break;
            }
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(
               ex,
               $"{nameof(MainScreenViewModel)} at {nameof(OnBackButtonPressed)}: Exception occured at handling backbutton press",
               PassengerAppExceptionKeys.MainScreenViewModelCouldNotNavigateBackwards
               );

        }

    }

    public override void OnViewAppearing()
    {
        base.OnViewAppearing();

        // _firstAppearDate is set once, so the pending-payments check runs only on the first
        // appearance of this view model instance.
        if (!_firstAppearDate.HasValue)
        {
            MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OnViewAppearing)}: This is the first time when the view appears, {DateTime.Now}");
            _firstAppearDate = DateTime.Now;

            // Started without await, so the view appears without waiting for the server.
            GetUnansweredPendingPaymentsFromServerAsync();

        }
        else
        {
            MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OnViewAppearing)}: View has already appeard at {_firstAppearDate}");
        }
    }

    #endregion Events / Callbacks







    #region HTTP APIs

    private async Task SetAvailableBankCardsFromLocalDatabaseAsync()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(SetAvailableBankCardsFromLocalDatabaseAsync)}: Getting available BankCards from local database");

            var bankCards = await PassengerLocalDatabaseManager.PassengerLocalDatabase.GetBankCardsAsync();

            // A null result from the database sets AvailableBankCards to null rather than to an
            // empty collection.
            if (bankCards is null)
            {
                AvailableBankCards = null;
            }
            else
            {
                // Wraps the cards in a new ObservableCollection, so the bound list is replaced as
                // a whole.
                AvailableBankCards = new ObservableCollection<BankCardLite>(bankCards);
            }

            MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(SetAvailableBankCardsFromLocalDatabaseAsync)}: Sucessed. {nameof(AvailableBankCards)}: {AvailableBankCards?.ToDebugString()}");

        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(
               ex,
               $"{nameof(MainScreenViewModel)} at {nameof(SetAvailableBankCardsFromLocalDatabaseAsync)}: Exception occured at getting and setting available bankcards from localdatabase",
               PassengerAppExceptionKeys.MainScreenViewModelCouldNotSetBankCards
               );
        }
    }







    private async Task GetUnansweredPendingPaymentsFromServerAsync()
    {
        try
        {
            MobileLogger.Instance.LogInfo("MainScreenViewModel at GetUnansweredPendingPaymentsFromServerAsync: Getting unanswered pending payments.");

            // The response is handled by HandleApiResponse, which is awaited, before anything is
            // shown.
            var unansweredPendingPaymentsResponse = await _customerOrderApiService.GetPendingRides();

            if (await APIResponseHandler.HandleApiResponse(unansweredPendingPaymentsResponse))
            {
                // Unpaid rides take priority: the first one is shown in a dialog and the method
                // returns, so no modal below is pushed and the final log line is skipped.
                if (unansweredPendingPaymentsResponse.UnpaidRides is not null && unansweredPendingPaymentsResponse.UnpaidRides.Any())
                {
                    UIHelper.PassengerDialogHelper.DisplayUnpaidRideDialog(unansweredPendingPaymentsResponse.UnpaidRides.First(), true);
                    return;
                }
                else if (unansweredPendingPaymentsResponse.DriverFareModifications?.Any() == true
                         || unansweredPendingPaymentsResponse.DeletedRideFareModifications?.Any() == true
                         || unansweredPendingPaymentsResponse.RideShareInvitations?.Count > 1)
                {
                    MobileLogger.Instance.LogInfo("MainScreenViewModel at GetUnansweredPendingPaymentsFromServerAsync: Navigating to PendingPaymentsViewModel");
                    // Fire-and-forget push. A null Navigation skips it.
                    _ = Navigation?.PushModalAsync<PendingPaymentsViewModel>(static (vm, p) => vm.Initalize());
                }

                // Checked separately from the branch above, so with two invitations and no fare
                // changes both modals are pushed, while a single invitation opens only this detail
                // modal.
                if (unansweredPendingPaymentsResponse.RideShareInvitations?.Any() == true)
                {
                    MobileLogger.Instance.LogInfo("MainScreenViewModel at GetUnansweredPendingPaymentsFromServerAsync: Navigating to IncomingRideShareDetailViewModel");

                    _ = Navigation?.PushModalAsync<IncomingRideShareDetailViewModel>((vm, v) =>
                    {
                        // Opens the last invitation in the list.
                        vm.Initalize(unansweredPendingPaymentsResponse.RideShareInvitations.Last().RideShareInvitationId);
                    });
                }
            }
            else
            {
                MobileLogger.Instance.LogInfo("MainScreenViewModel at GetUnansweredPendingPaymentsFromServerAsync: Could not get unanswered pending payments.");
            }
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(
                ex,
                $"MainScreenViewModel at GetUnansweredPendingPaymentsFromServerAsync: Exception occured at getting unanswered pending payments.",
                "ErrorMessageOnGetUnansweredPendingPayments");
        }

        // Logged after success and after a caught exception, but not after the unpaid-ride early
        // return.
        MobileLogger.Instance.LogInfo("MainScreenViewModel at GetUnansweredPendingPaymentsFromServerAsync: Method finished.");
    }

    #endregion HTTP APIs
}
