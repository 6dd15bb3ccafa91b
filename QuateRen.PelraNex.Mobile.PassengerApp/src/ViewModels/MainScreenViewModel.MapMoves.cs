/*
 * Handles the main screen's map movement and the data loaded around it. Explicit recentring goes
 * through MoveMapToUserCurrentPositionAsync. Background GPS correction can snap the map to a saved
 * boarding point. OnMapMoved reverse geocodes the new centre into the from address, and
 * favourites, ride-share invitations, unpaid rides and recent rides are fetched for the panels.
 * ChangeUIMode switches modes and starts or stops offer polling and GPS correction. Three pieces
 * of shared state have their own locks: _isGpsCorrectionActive, _lastReverseGeocodedPosition and
 * _gpsCorrectionCount. Each method catches its own exceptions and logs or reports them instead of
 * throwing.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using static QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.Common.Views.Popups;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Comparers;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase;
using QuateRen.PelraNex.Mobile.PassengerApp.Extensions;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.Mobile.PassengerApp.UIHelper;
using QuateRen.PelraNex.Mobile.PassengerApp.Views.Popups;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.RecentRide;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Maps;
using Mopups.Services;
using APIResponseHandler = QuateRen.PelraNex.Mobile.Common.UIHelpers.APIResponseHandler;
using CommonRuntimeErrorHandler = QuateRen.PelraNex.Mobile.Common.UIHelpers.CommonRuntimeErrorHandler;
using GPSHelper = QuateRen.PelraNex.Mobile.Common.UIHelpers.GPSHelper;
using QuateRen.PelraNex.Mobile.PassengerApp.Constans;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    public partial class MainScreenViewModel : ViewModel
    {
        #region Methods

        /// <summary>
        /// Recentres the map on the user's current fix when asked directly. It shows a geocoding
        /// placeholder as the from address while the fix is fetched, then requests navigation to
        /// the fix through NavigateToUserPositionRequest rather than MoveMapCenterTo.
        /// </summary>
        private async Task MoveMapToUserCurrentPositionAsync()
        {
            try
            {
                // GPS correction is stopped before this user-driven move is made.
                StopGpsCorrection();
                
                MobileLogger.Instance.LogInfo(
                    $"{nameof(MainScreenViewModel)} at {nameof(MoveMapToUserCurrentPositionAsync)}: Method entered.");

                // Kept so the text can be put back if the new position turns out too close to need
                // a reverse geocode.
                string originalFromAddressString = FromAddressString;
                FromAddressString = TranslationManager.InstanceInIOCContainer
                    .GetTranslationByKeyForCurrentCulture(MainScreenViewModelGeocodingFromAddressKey);

                // Best accuracy but only a one-second wait, so a slow fix yields null and takes
                // the failure branch.
                var currentLocation =
                    await _locationManager.GetCurrentLocationAsync(
                        GeolocationAccuracy.Best, TimeSpan.FromSeconds(1));

                if (currentLocation == null)
                {
                    // The placeholder set above would otherwise stay; the failure handler replaces
                    // it.
                    SetFromAddressOnGeocodingFailure();
                    MobileLogger.Instance.LogInfo(
                        $"{nameof(MainScreenViewModel)} at {nameof(MoveMapToUserCurrentPositionAsync)}: Failed to retrieve current position.");
                    return;
                }

                // OnMapMoved skips reverse geocoding when the new centre is closer than
                // MinimumDistanceForGeocodingInMeters to the last geocoded point. No new address
                // would arrive for this move, so the original text is restored instead of leaving
                // the placeholder shown.
                if (GetDistanceFromlastReverseGeocodedPositionInMeters(currentLocation.ToPosition()) < MinimumDistanceForGeocodingInMeters)
                {
                    FromAddressString = originalFromAddressString;
                }

                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(MoveMapCenterTo)}: Moving map to {nameof(currentLocation)}={currentLocation.ToDebugString()}");
                NavigateToUserPositionRequest = new NavigateToUserPositionRequest(currentLocation.ToPosition());
            }
            catch (Exception e)
            {
                MobileLogger.Instance.LogException(
                    e, $"{nameof(MainScreenViewModel)} at {nameof(MoveMapToUserCurrentPositionAsync)}: Exception occured.");
            }
            
            MobileLogger.Instance.LogInfo(
                $"{nameof(MainScreenViewModel)} at {nameof(MoveMapToUserCurrentPositionAsync)}: Method finished.");
        }

        /// <summary>
        /// Background GPS correction, running only while _isGpsCorrectionActive is true. It waits
        /// up to ten seconds for a fix and ends correction if none comes. When the fix lies more
        /// than MinimumDistanceForGeocodingInMeters from the last reverse-geocoded point, the map
        /// moves there, or to a saved boarding position near it.
        /// </summary>
        private async Task MoveMapCenterToUserOrLastBoardedOrDefaultLocationAsync()
        {
            try
            {
                // Checked before the slow location call so a correction already stopped does no
                // work.
                lock (_isGpsCorrectionRunningLockObject)
                {
                    if (_isGpsCorrectionActive == false)
                    {
                        return;
                    }    
                }
                var currentUserLocation = await _locationManager.GetCurrentLocationAsync(
                    GeolocationAccuracy.Best, TimeSpan.FromSeconds(10));

                if (currentUserLocation == null)
                {
                    MobileLogger.Instance.LogInfo(
                        $"{nameof(MainScreenViewModel)} at {nameof(MoveMapCenterToUserOrLastBoardedOrDefaultLocationAsync)}: The users location was unavailable");
                    MobileLogger.Instance.LogDebug("GPS", "NO GPS CORRECTION - NEW GPS NULL");
                    // With no fix there is nothing to correct to, so correction is switched off
                    // for good rather than retried here.
                    lock (_isGpsCorrectionRunningLockObject)
                    {
                        _isGpsCorrectionActive = false;
                    }
                    return;
                }

                Location lastReverseGeocodedPosition;
                // Snapshot taken under the lock and used afterwards without holding it, since the
                // geocoding code can replace the field concurrently.
                lock (_reverseGeocodingLock)
                {
                    lastReverseGeocodedPosition = _lastReverseGeocodedPosition;
                }
                
                double distanceDifference = GPSHelper.CalculateDistanceFromCoordinate(lastReverseGeocodedPosition.Latitude, lastReverseGeocodedPosition.Longitude, 
                    currentUserLocation.Latitude, currentUserLocation.Longitude);
                
                // Both tests must pass. Identical coordinates skip at once; otherwise the move
                // must exceed the geocoding threshold, so small jitter never moves the map.
                if (currentUserLocation.Latitude != lastReverseGeocodedPosition.Latitude ||
                    currentUserLocation.Longitude != lastReverseGeocodedPosition.Longitude)
                {
                    if (distanceDifference > MinimumDistanceForGeocodingInMeters)
                    {
                        // Updated only for fixes that passed the distance test, not for every fix
                        // received.
                        this._lastKnownUserLocation = currentUserLocation;
                        
                        MobileLogger.Instance.LogInfo(
                            $"{nameof(MainScreenViewModel)} at {nameof(MoveMapCenterToUserOrLastBoardedOrDefaultLocationAsync)}: The users location was available.");
                        
                        var correctedLocation = currentUserLocation;

                        // Saved boarding points are reused only when a list exists and the reuse
                        // radius is above 1 meter, so a radius of 0 or 1 turns snapping off.
                        if (this._passengerAppPreferenceCache.LastBoardingPositions != null && this._passengerAppPreferenceCache.DistanceToReusePickupPointsInMeter > 1)
                        {
                            var availableSavedBoardings = this._passengerAppPreferenceCache.LastBoardingPositions;
                            // Picks the candidate with the smallest BoardTime among those inside
                            // the radius, not the nearest one. For example, with a 50 m radius and
                            // saved points at 30 m (boarded earlier) and 10 m (boarded later), the
                            // 30 m point wins.
                            var closeBoarding = availableSavedBoardings?.Where(z => GPSHelper.CalculateDistanceFromCoordinate(z.Position.Latitude, z.Position.Longitude, 
                                currentUserLocation.Latitude, currentUserLocation.Longitude) <= this._passengerAppPreferenceCache.DistanceToReusePickupPointsInMeter).OrderBy(k => k.BoardTime).FirstOrDefault();

                            if (closeBoarding == null)
                            {
                                MobileLogger.Instance.LogInfo(
                                    $"{nameof(MainScreenViewModel)} at {nameof(MoveMapCenterToUserOrLastBoardedOrDefaultLocationAsync)}: There was no close boarding position for {currentUserLocation?.Latitude}, {currentUserLocation.Longitude}");
                            }
                            else
                            {
                                MobileLogger.Instance.LogInfo(
                                    $"{nameof(MainScreenViewModel)} at {nameof(MoveMapCenterToUserOrLastBoardedOrDefaultLocationAsync)}: Closest boarding found at {closeBoarding?.Position.Latitude}, {closeBoarding?.Position.Longitude}");

                                // The map centre becomes the saved boarding point instead of the
                                // raw fix.
                                correctedLocation = closeBoarding.Position.ToLocation();
                            }
                        }
                        else
                        {
                            MobileLogger.Instance.LogInfo(
                                $"{nameof(MainScreenViewModel)} at {nameof(MoveMapCenterToUserOrLastBoardedOrDefaultLocationAsync)}: Handling last board positions is not needed, no boarding positions available.");
                        }

                        // Checked again after the awaited location call, because correction may
                        // have been stopped meanwhile, for example by an explicit recentre or by
                        // OnMapCenterChanged.
                        lock (_isGpsCorrectionRunningLockObject)
                        {
                            if (_isGpsCorrectionActive == false)
                            {
                                return;
                            }    
                        }
                        
                        MoveMapCenterTo(new GPSCoord(correctedLocation.Latitude, correctedLocation.Longitude));
                        return;
                    }
                }

                // Reached when the fix equals the last geocoded point or lies within the
                // threshold.
                MobileLogger.Instance.LogDebug("GPS", "NO GPS CORRECTION - NO GPS DIFFERENCES");
            }
            catch (Exception e)
            {
                MobileLogger.Instance.LogException(
                    e, $"{nameof(MainScreenViewModel)} at {nameof(MoveMapCenterToUserOrLastBoardedOrDefaultLocationAsync)}: Could not move to the default, neither the users location, exception occured.");
            }
        }

        /// <summary>
        /// Each map-centre change uses up one unit of _gpsCorrectionCount. When the count drops
        /// below zero, correction stops. For example, a count of 1 allows one change (1 to 0), and
        /// the second change (0 to -1) stops correction.
        /// </summary>
        private void OnMapCenterChanged(Location newPosition)
        {
            lock (_gpsCorrectionCountLockObject)
            {
                _gpsCorrectionCount--;

                if (_gpsCorrectionCount < 0)
                {
                    MobileLogger.Instance.LogInfo($"ONMAPMOVED MAPMOVEDCOUNT: {this._gpsCorrectionCount}");
                    this.StopGpsCorrection();
                }    
            }
        }

        /// <summary>
        /// Distance from the last reverse-geocoded point to the given position, read under
        /// _reverseGeocodingLock. The initial new Location() is always replaced by the field's
        /// value inside the lock.
        /// </summary>
        private double GetDistanceFromlastReverseGeocodedPositionInMeters(Location position)
        {
            Location lastReverseGeocodedPosition = new Location();
            lock (_reverseGeocodingLock)
            {
                lastReverseGeocodedPosition = this._lastReverseGeocodedPosition;
            }
            
            return GPSHelper.CalculateDistanceFromCoordinate(lastReverseGeocodedPosition, position);
        }

        /// <summary>
        /// Filters map moves before starting a reverse geocode of the new centre. It bails out on a
        /// null span, when not in AddressSelecting mode, when the centre moved less than the
        /// geocoding threshold, or inside the time window after a requested move. It also bails out
        /// when the map has just landed on a chosen prediction.
        /// </summary>
        private void OnMapMoved(MapSpan newMapSpan)
        {
            try
            {
                if (newMapSpan == null)
                {
                    MobileLogger.Instance.LogWarning(
                        $"{nameof(MainScreenViewModel)} at {nameof(OnMapMoved)}: The {nameof(newMapSpan)} was null. Cancelling reverse geocode");
                    return;
                }

                // Only AddressSelecting lets panning change the from address; in the other modes
                // the address stays fixed.
                if (this.UIMode != PassengerAppEnumValues.MainScreenViewUIMode.AddressSelecting)
                {
                    MobileLogger.Instance.LogDebug(nameof(MainScreenViewModel),
                        $"{nameof(MainScreenViewModel)} at {nameof(OnMapMoved)}: The {nameof(UIMode)} was {UIMode}, cancelling map moved handling");
                    return;
                }
                
                if (GetDistanceFromlastReverseGeocodedPositionInMeters(newMapSpan.Center) < MinimumDistanceForGeocodingInMeters)
                {
                    return;
                }
                
                // Skips moves that arrive between the lower and higher offsets after
                // _lastMapMoveRequested. With, say, 200 and 1500 ms, a move 1 s after the request
                // is ignored, while one at 100 ms or at 2 s continues.
                if (this._lastMapMoveRequested.AddMilliseconds(PassengerAppConstans.GeocodingReverseLastMoveRequestedLowerTimeIncrementerInMilisec) < DateTime.Now && DateTime.Now < this._lastMapMoveRequested.AddMilliseconds(PassengerAppConstans.GeocodingReverseLastMoveRequestedHigherTimeIncrementerInMilisec))
                {
                    return;
                }

                // A centre within 3 meters of the last chosen from-address prediction keeps that
                // prediction's address instead of geocoding over it. The position is cleared so
                // the exemption applies only once.
                if (this._lastSelectedFromAddressPredictionPosition != null &&
                    GPSHelper.CalculateDistanceFromCoordinate(this._lastSelectedFromAddressPredictionPosition, newMapSpan.Center) < 3)
                {
                    this._lastSelectedFromAddressPredictionPosition = null;
                    return;
                }
                
                // Stored only for moves that passed every filter above.
                this._customMapSpan = newMapSpan;

                bool shouldUpdateLocationOnlyWhenCalledByGPSCorrection = false;
                // The current correction state is read under its lock and passed to the geocoding
                // call.
                lock (_isGpsCorrectionRunningLockObject)
                {
                    shouldUpdateLocationOnlyWhenCalledByGPSCorrection = this._isGpsCorrectionActive;
                }
                
                // Started without awaiting, so failures after its first await are not seen by this
                // method's catch block.
                _=ReverseGeocodeAddressAndSetAsFromAddressAsync(newMapSpan.Center, shouldUpdateLocationOnlyWhenCalledByGPSCorrection);
                
            }
            catch (Exception e)
            {
                MobileLogger.Instance.LogException(
                    e, $"{nameof(MainScreenViewModel)} at {nameof(OnMapMoved)}: Could not start reverse geocode on map moved, exception occured");
            }
        }

        /// <summary>
        /// Loads favourite places from the local database into DisplayableFavouriteAddresses. A
        /// null result sets the list to null and leaves SelectedFavouriteAddress unchanged.
        /// Otherwise the entries are ordered descending by type using FavouritePlaceComparer and
        /// mapped to UIFavouriteAddress, and the selection is cleared.
        /// </summary>
        private async Task SetAvailableFavouritePlacesFromLocalDatabaseAsync()
        {
            try
            {
                MobileLogger.Instance.LogInfo(
                    $"{nameof(MainScreenViewModel)} at {nameof(SetAvailableFavouritePlacesFromLocalDatabaseAsync)}: Getting Favourite places from local database");
                
                FavouritePlaceLite[] favouritePlacesFromLocalDatabase =
                    await PassengerLocalDatabaseManager.PassengerLocalDatabase.GetFavouritePlacesAsync();

                if (favouritePlacesFromLocalDatabase == null)
                {
                    this.DisplayableFavouriteAddresses = null;
                }
                else
                {
                    this.DisplayableFavouriteAddresses = new ObservableCollection<UIFavouriteAddress>(favouritePlacesFromLocalDatabase
                        .OrderByDescending(fp => (FavouritePlaceType)fp.Type, new FavouritePlaceComparer())
                        .Select(z => new UIFavouriteAddress()
                        {
                            Address = new Address()
                            {
                                Area = z.Area,
                                City = z.City,
                                Coordinates = new GPSCoord(z.Latitude,z.Longitude),
                                Country = z.Country,
                                ZipCode = z.ZipCode,
                                Number = z.Number,
                                Street = z.Street,
                                Name = z.AddressName
                            },
                            ClientCustomName = z.ClientCustomName,
                            ServerId = z.ServerID,
                            Type = (FavouritePlaceType)z.Type
                        }));
                    // Cleared because the previous selection may not belong to the newly built
                    // collection.
                    this.SelectedFavouriteAddress = null;
                }
                
                
                MobileLogger.Instance.LogInfo(
                    $"{nameof(MainScreenViewModel)} at {nameof(SetAvailableFavouritePlacesFromLocalDatabaseAsync)}: Sucessed. {nameof(this.DisplayableFavouriteAddresses)}: {this.DisplayableFavouriteAddresses?.ToDebugString()}");
            }
            catch (Exception e)
            {
                // Failures go to the shared runtime error handler with this translation key
                // instead of being only logged.
                CommonRuntimeErrorHandler.HandleRuntimeException(
                    e, $"{nameof(MainScreenViewModel)} at {nameof(SetAvailableFavouritePlacesFromLocalDatabaseAsync)}: Exception occured at getting and setting displayable favourite places from localdatabase",
                    "MainScreenViewModelCouldNotGetFavouriteAddresses");
            }
        }

        /// <summary>
        /// Fetches pending ride-share invitations and opens screens for them. One invitation opens
        /// its detail view without waiting. Several invitations first await the pending payments
        /// screen, then open the detail view for the last invitation on top of it. Zero or a null
        /// list only logs.
        /// </summary>
        private async Task GetPendingRideShareInvitationsFromServerAsync()
        {
            try
            {   
                MobileLogger.Instance.LogInfo(
                    $"{nameof(MainScreenViewModel)} at {nameof(GetPendingRideShareInvitationsFromServerAsync)}: Getting pending ride share invitations");
                
                var apiResponse = await _customerOrderApiService.GetPendingSharedRides();

                // A false result means the response handler rejected the reply; nothing is shown
                // and only a log entry is written.
                if (await APIResponseHandler.HandleApiResponse(apiResponse))
                {
                    if (apiResponse.RideFeeSharings?.Count == 1)
                    {
                        _=this.Navigation?.PushModalAsync<IncomingRideShareDetailViewModel>((vm,v) => vm.Initalize(apiResponse.RideFeeSharings.First()));
                    }
                    else if (apiResponse.RideFeeSharings?.Count > 1)
                    {
                        await this.Navigation?.PushModalAsync<PendingPaymentsViewModel>((vm, v) => vm.Initalize());
                        // Pushed after the list screen has been awaited, so the detail view ends
                        // up above the list.
                        _ = this.Navigation?.PushModalAsync<IncomingRideShareDetailViewModel>((vm, v) => vm.Initalize(apiResponse.RideFeeSharings.Last()));
                    }
                    else
                    {
                        MobileLogger.Instance.LogInfo(
                            $"{nameof(MainScreenViewModel)} at {nameof(GetPendingRideShareInvitationsFromServerAsync)}: There are no pending ride share invitations.");
                    }
                }
                else
                {
                    MobileLogger.Instance.LogInfo(
                        $"{nameof(MainScreenViewModel)} at {nameof(GetPendingRideShareInvitationsFromServerAsync)}: Could not get pending ride share invitations from server.");
                }
                    
                MobileLogger.Instance.LogInfo(
                    $"{nameof(MainScreenViewModel)} at {nameof(GetPendingRideShareInvitationsFromServerAsync)}: Sucessed.");
            }
            catch (Exception e)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(
                    e, $"{nameof(MainScreenViewModel)} at {nameof(GetPendingRideShareInvitationsFromServerAsync)}: Exception occured at setting from address predictions",
                    "MainScreenViewModelCouldNotSetFromAddressPredictions");
            }
        }

        /// <summary>
        /// Asks the server for an unpaid ride and, if one exists, shows the unpaid-ride dialog for
        /// it with false as its second argument. A rejected response or no pending payment only
        /// logs.
        /// </summary>
        private async Task GetPendingPaymentFromServerAsync()
        {
            try
            {
                MobileLogger.Instance.LogInfo(
                    $"{nameof(MainScreenViewModel)} at {nameof(GetPendingPaymentFromServerAsync)}: Getting unpaid rides.");
                
                var apiResponse = await _customerOrderApiService.GetPendingPayment();

                if (await APIResponseHandler.HandleApiResponse(apiResponse))
                {
                    if (apiResponse.PendingPayment != null)
                    {
                        MobileLogger.Instance.LogInfo(
                            $"{nameof(MainScreenViewModel)} at {nameof(GetPendingPaymentFromServerAsync)}: There was an unpaid pending ride.");
                        PassengerDialogHelper.DisplayUnpaidRideDialog(apiResponse.PendingPayment, false);
                    }
                    else
                    {
                        MobileLogger.Instance.LogInfo(
                            $"{nameof(MainScreenViewModel)} at {nameof(GetPendingPaymentFromServerAsync)}: There was no unpaid pending ride.");
                    }
                }
                else
                {
                    MobileLogger.Instance.LogInfo(
                        $"{nameof(MainScreenViewModel)} at {nameof(GetPendingPaymentFromServerAsync)}: Could not get unpaid pending rides.");
                }

                MobileLogger.Instance.LogInfo(
                    $"{nameof(MainScreenViewModel)} at {nameof(GetPendingPaymentFromServerAsync)}: Succeeded.");
            }
            catch (Exception e)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(
                    e, $"{nameof(MainScreenViewModel)} at {nameof(GetPendingPaymentFromServerAsync)}: Exception occured at getting unpaid rides.", "ErrorMessageOnGetPendingRides");
            }
        }

        /// <summary>
        /// Fetches recent rides, calling GetRecentRides with 0 and 3. On an accepted reply it fills
        /// PreviousRides ordered by ascending TimeOfTravelUtc, so the oldest comes first.
        /// </summary>
        private async Task GetPreviousRidesFromServerAsync()
        {
            try
            {
                MobileLogger.Instance.LogInfo(
                    $"{nameof(MainScreenViewModel)} at {nameof(GetPreviousRidesFromServerAsync)}: Getting previous rides from server started.");
                var apiResponse = await _customerOrderApiService.GetRecentRides(0, 3);

                if (await APIResponseHandler.HandleApiResponse(apiResponse))
                {
                    // A null or empty ride list sets PreviousRides to null rather than an empty
                    // collection. A rejected reply leaves PreviousRides as it was.
                    this.PreviousRides = apiResponse.Rides?.Any() == true
                        ? new ObservableCollection<PreviousRideElement>(apiResponse.Rides.OrderBy(k => k.TimeOfTravelUtc)
                            .Select(z => new PreviousRideElement()
                                {FromAddress = z.AddressFrom, ToAddress = z.AddressTo}))
                        : null;
                }
                
                MobileLogger.Instance.LogInfo(
                    $"{nameof(MainScreenViewModel)} at {nameof(GetPreviousRidesFromServerAsync)}: Getting previous rides from server sucessed.");
            }
            catch (Exception e)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(
                    e, $"{nameof(MainScreenViewModel)} at {nameof(GetPreviousRidesFromServerAsync)}: Exception occured at getting previous rides from server.", "PreviousRideListViewModelGetPreviousRidesError");
            }
        }

        /// <summary>
        /// Switches the panel mode and does nothing if the mode is unchanged. Entering
        /// AddressSelecting clears the offer and order choices. Any other mode stops GPS correction
        /// and starts offer polling. The ability, payment and voucher selectors stop polling again
        /// straight away. The mode is set only after these side effects, followed by a panel
        /// remeasure message and a pin redraw.
        /// </summary>
        private void ChangeUIMode(PassengerAppEnumValues.MainScreenViewUIMode uiModeToSet)
        {
            try
            {
                if (uiModeToSet == this.UIMode)
                {
                    return;
                }

                if (uiModeToSet == PassengerAppEnumValues.MainScreenViewUIMode.AddressSelecting)
                {
                    this.AvailableOffers = null;
                    // The backing field is set directly, not through a property.
                    this._selectedOffer = null;
                    this.SelectedPaymentModeItem = null;
                    this.SelectedVoucher = null;
                    this.NoteToDriver = null;
                }
                
                if (uiModeToSet != PassengerAppEnumValues.MainScreenViewUIMode.AddressSelecting)
                {
                    this.StopGpsCorrection();
                    this.StartOfferUpdatePolling();
                }

                if (uiModeToSet == PassengerAppEnumValues.MainScreenViewUIMode.CarTypeSelector)
                {
                    // CarTypeSelector already started polling in the branch above, so polling is
                    // started a second time here.
                    this.StartOfferUpdatePolling();
                }

                if (uiModeToSet == PassengerAppEnumValues.MainScreenViewUIMode.AbilitySelector 
                    || uiModeToSet == PassengerAppEnumValues.MainScreenViewUIMode.PaymentSelector 
                    || uiModeToSet == PassengerAppEnumValues.MainScreenViewUIMode.VoucherSelector)
                {
                   // Runs after polling was started above, so these three selectors end with
                   // polling stopped.
                   this.StopOfferUpdatePolling();
                }
                
               MobileLogger.Instance.LogInfo(
                    $"{nameof(MainScreenViewModel)} at {nameof(ChangeUIMode)}: UIMode is changing from {this.UIMode} to {uiModeToSet}");
                // Set after the side effects, so UIMode still holds the previous mode during them
                // and in the log line.
                this.UIMode = uiModeToSet;
                
                // The message carries a fresh object as sender and only the "RemeasurePanel" key.
                MessagingCenter.Instance.Send(new object(), "RemeasurePanel");

                // Called without await, so this method returns before redrawing finishes.
                this.RedrawPinsOnMapByUIModeAndAbilitiesAndSetMapElementsAsync();

            }
            catch (Exception e)
            {
                MobileLogger.Instance.LogException(
                    e, $"{nameof(MainScreenViewModel)} at {nameof(ChangeUIMode)}: Could not change UIMode, exception occured.");
            }
        }


        /// <summary>
        /// Single-argument overload, which passes false as the second argument of the main reverse
        /// geocoding method.
        /// </summary>
        private async Task ReverseGeocodeAddressAndSetAsFromAddressAsync(Location positionToReverseGeocode)
        {
            await this.ReverseGeocodeAddressAndSetAsFromAddressAsync(positionToReverseGeocode, false);
        }

        #endregion
    }
}
