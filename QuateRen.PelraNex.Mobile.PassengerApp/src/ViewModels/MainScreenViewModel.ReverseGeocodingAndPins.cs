/*
 * Turns a map position into the passenger's pickup address and redraws the map's pins, route curve
 * and span from the current addresses and nearby drivers. Reverse geocoding lets only one lookup
 * run at a time: callers record the newest requested position under _reverseGeocodingLock, and the
 * running loop keeps going until the last looked-up position matches the latest request. Fetching
 * nearby taxis stores the driver list and then starts a redraw, which builds every pin and element
 * first and assigns them to the bound properties only at the end. The route planner and
 * favourite-place handlers set the addresses, check the service area and start an offer request
 * once both addresses exist.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Maps;
using QuateRen.PelraNex.Data.Common.TaxisLive;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Helpers;
using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.Mobile.PassengerApp.UIHelper;
using QuateRen.PelraNex.Mobile.PassengerApp.Views;
using UIHelpers = QuateRen.PelraNex.Mobile.Common.UIHelpers;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
	public partial class MainScreenViewModel : ViewModel
	{
		/// <summary>
		/// Callers never wait for each other. Each call stores its position as the latest request,
		/// and only the call that wins CanInitiateReverseGeocoding runs the loop. The loop repeats
		/// while a newer position has been requested, so only the most recent position ends up
		/// geocoded.
		/// </summary>
		private async Task ReverseGeocodeAddressAndSetAsFromAddressAsync(Microsoft.Maui.Devices.Sensors.Location positionToReverseGeocode, bool isUpdateFromAddressPrediction)
		{
			try
			{
				// A null position returns here, before the request slot is touched.
				if (positionToReverseGeocode == null)
				{
					MobileLogger.Instance.LogWarning($"{nameof(MainScreenViewModel)} at {nameof(ReverseGeocodeAddressAndSetAsFromAddressAsync)}: The {nameof(positionToReverseGeocode)} was null. Cancelling reverse geocode");
					return;
				}

				// The request is recorded before trying to claim the slot. A lookup that is
				// already running then sees it on its next check.
				lock (_reverseGeocodingLock)
				{
					_requestedPositionToGeocode = positionToReverseGeocode;
				}

				// The identifier only tags the log lines, so concurrent calls can be told apart.
				var currentReverseGeocodeIdentifier = Guid.NewGuid();
				MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(ReverseGeocodeAddressAndSetAsFromAddressAsync)}: Starting reverse geocode from address with Position: {positionToReverseGeocode.Latitude}, {positionToReverseGeocode.Longitude}, {nameof(currentReverseGeocodeIdentifier)}={currentReverseGeocodeIdentifier}");

				// Returns false straight away when another lookup holds the slot. This call then
				// exits, and the running loop picks up the position just stored.
				while (CanInitiateReverseGeocoding())
				{
					MobileLogger.Instance.LogInfo($"{nameof(AddressSelectorViewModel)} at {nameof(ReverseGeocodeAddressAndSetAsFromAddressAsync)}: Entered geocoding critical section {nameof(currentReverseGeocodeIdentifier)}={currentReverseGeocodeIdentifier}");

					Microsoft.Maui.Devices.Sensors.Location toReverseGeocode;
					// The latest request is read again on each pass, because a caller may have
					// replaced it during the previous await.
					lock (_reverseGeocodingLock)
					{
						toReverseGeocode = _requestedPositionToGeocode;
					}
					// The from-address text is set from the
					// MainScreenViewModelGeocodingFromAddressKey translation before the network
					// call, and stays until the result or the failure text replaces it.
					FromAddressString = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(MainScreenViewModelGeocodingFromAddressKey);
						

					// The lookup goes by coordinates only, with no search string, and the
					// point-of-interest check is requested.
					var geocodeAPIResponse = await _customerOrderApiService.GeocodeReverseGeocode(searchString: null, latitude: toReverseGeocode.Latitude, longitude: toReverseGeocode.Longitude, poiCheckNeeded: true);
					
					if (UIHelpers.APIResponseHandler.HandleApiResponseWithoutUserDialog(geocodeAPIResponse))
					{
						// An empty or null address list counts as a failed lookup, not as an API
						// error, so no toast is shown.
						if (geocodeAPIResponse.Addresses == null || geocodeAPIResponse.Addresses.Count == 0)
						{
							MobileLogger.Instance.LogWarning($"{nameof(MainScreenViewModel)} at {nameof(ReverseGeocodeAddressAndSetAsFromAddressAsync)}: The server responded with no result for {positionToReverseGeocode.ToDebugString()}");
							// The slot must be released before the next pass, or later position
							// changes could never start a lookup.
							lock (_reverseGeocodingLock)
							{
								_isReverseGeocoding = false;
							}
							SetFromAddressOnGeocodingFailure();
							// Recording the position stops the loop from retrying the same
							// coordinates. The loop only runs again if a different position was
							// requested meanwhile.
							_lastReverseGeocodedPosition = toReverseGeocode;
							continue;
						}
						// Only the first returned address is used.
						var geocodedAddress = geocodeAPIResponse.Addresses[0];
						// This geocoded position is replaced by the requested position at the end
						// of the pass, which is the value CanInitiateReverseGeocoding compares
						// against.
						_lastReverseGeocodedPosition = new Microsoft.Maui.Devices.Sensors.Location(geocodedAddress.Coordinates.Latitude, geocodedAddress.Coordinates.Longitude);

						MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(ReverseGeocodeAddressAndSetAsFromAddressAsync)}: Reverse geocode got back the following address: [{UIHelpers.AddressHelper.GetUnifiedAddressStringFromAddress(geocodeAPIResponse.Addresses[0])}] for: {positionToReverseGeocode.Latitude} , {positionToReverseGeocode.Longitude}");

						// When the first address carries points of interest, the GPS-correction
						// flag is cleared under its own lock.
						if (geocodedAddress.PointOfInterestInfos?.Any() == true)
						{
							lock (_isGpsCorrectionRunningLockObject)
							{
								_isGpsCorrectionActive = false;
							}
						}
						// The helper may show a point-of-interest chooser, and its result becomes
						// the pickup address.
						FromAddress = await PassengerAddressHelper.DisplayPointOfInterestChooserIfNeededAndMakeUIAddress(geocodedAddress);
					}
					else
					{
						// An unsuccessful API response shows a toast and the failure text.
						_toastDisplayer.DisplayShortByTranslationKey(InternetErrorTryAgainKey);
						SetFromAddressOnGeocodingFailure();
					}
					// Releasing the slot and recording the position let the loop condition decide
					// whether a newer request is still pending.
					_isReverseGeocoding = false;
					_lastReverseGeocodedPosition = toReverseGeocode;
				}
			}
			catch (Exception ex)
			{
				// An exception ends the loop. Because the last geocoded position is not updated, a
				// later call for the same coordinates can start a new lookup.
				MobileLogger.Instance.LogException(ex, $"{nameof(MainScreenViewModel)} at {nameof(ReverseGeocodeAddressAndSetAsFromAddressAsync)}: Exception occured at reversegeocoding address. Latitude: {positionToReverseGeocode.Latitude}, Longitude: {positionToReverseGeocode.Longitude}");

				lock (_reverseGeocodingLock)
				{
					_isReverseGeocoding = false;
				}
				_toastDisplayer.DisplayShortByTranslationKey(InternetErrorTryAgainKey);
				SetFromAddressOnGeocodingFailure();
			}
		}

		/// <summary>
		/// Clears the pickup address and shows the failure translation in its place.
		/// </summary>
		private void SetFromAddressOnGeocodingFailure()
		{
			FromAddress = null;
			FromAddressString = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("MainScreenViewModelGeocodingFromAddressFailed");
		}

		/// <summary>
		/// Checks and claims the slot in one step under the lock, so two callers cannot both start
		/// a lookup.
		/// </summary>
		private bool CanInitiateReverseGeocoding()
		{
			lock (_reverseGeocodingLock)
			{
				// Example: if no lookup is running, the last position is A and the request is B,
				// the method returns true and marks a lookup as running. If the last position
				// already equals the request, or a lookup is running, it returns false and changes
				// nothing.
				var canInitiateReverseGeocoding = !_isReverseGeocoding && _lastReverseGeocodedPosition != _requestedPositionToGeocode;
				if (canInitiateReverseGeocoding)
				{
					_isReverseGeocoding = true;
				}
				return canInitiateReverseGeocoding;  
			}
		}

		/// <summary>
		/// Errors, including a missing driver list, go to the common runtime error handler with the
		/// MainScreenViewModelCouldNotGetNearTaxiLocations key.
		/// </summary>
		private async Task GetNearTaxiLocationsForFromAddress()
		{
			try
			{
				MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(GetNearTaxiLocationsForFromAddress)}: Getting near taxi locations for {FromAddress?.ToDebugString()}");
				// The taxi query is centred on the pickup coordinates, so it needs a pickup
				// address.
				if (FromAddress == null)
				{
					MobileLogger.Instance.LogWarning($"{nameof(MainScreenViewModel)} at {nameof(GetNearTaxiLocationsForFromAddress)}: From Address was null. Returning");
					return;
				}
				var mapAPIResponse = await _mapAPIService.GetNearTaxiLocations(FromAddress.Address.Coordinates.Latitude, FromAddress.Address.Coordinates.Longitude);
				
				if (UIHelpers.APIResponseHandler.HandleApiResponseWithoutUserDialog(mapAPIResponse))
				{
					// A successful response without a driver list is thrown as an exception, so
					// the catch block handles it.
					if (mapAPIResponse.DriverInfoList == null)
					{
						throw new ArgumentNullException(nameof(mapAPIResponse.DriverInfoList), "Parameter could not be null");
					}
					// The stored list is used by every later redraw, including redraws that are
					// not caused by a new query.
					_lastNearTaxiDetails = mapAPIResponse.DriverInfoList;
					// The redraw is not awaited and catches its own exceptions. This method can
					// therefore return before the pins change.
					RedrawPinsOnMapByUIModeAndAbilitiesAndSetMapElementsAsync();
				}
				else
				{
					MobileLogger.Instance.LogWarning($"{nameof(MainScreenViewModel)} at {nameof(GetNearTaxiLocationsForFromAddress)}: Could not get near taxi locations. API Call was not success");
				}
			}
			catch (Exception ex)
			{
				UIHelpers.CommonRuntimeErrorHandler.HandleRuntimeException(ex,
					$"{nameof(MainScreenViewModel)} at {nameof(GetNearTaxiLocationsForFromAddress)}: Exception occured at getting near taxi locations",
					"MainScreenViewModelCouldNotGetNearTaxiLocations");
			}
		}

		/// <summary>
		/// Everything is built in locals and assigned at the end. If anything throws, the previous
		/// pins, elements and span stay on the map and the exception is only logged.
		/// </summary>
		private async Task RedrawPinsOnMapByUIModeAndAbilitiesAndSetMapElementsAsync()
		{
			try
			{
				MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(RedrawPinsOnMapByUIModeAndAbilitiesAndSetMapElementsAsync)}: StartedRedrawing map pins. UIMode: {UIMode}");
				// The pin list starts empty on every redraw, so pins from earlier modes do not
				// carry over.
				var newPinsToDisplay = new List<PassengerAppMapPin>();
				MapSpan newMapSpan = null;
				ObservableCollection<DisplayableMapElement> newDisplayableMapElements = null;
				// Route pins, the span and the curve exist only in modes other than
				// OutOfServiceArea and None, and not while selecting an address without a
				// destination. Those cases require both addresses with coordinates,
				// and the checks below throw otherwise.
				if (UIMode != PassengerAppEnumValues.MainScreenViewUIMode.OutOfServiceArea && UIMode != PassengerAppEnumValues.MainScreenViewUIMode.None
					&& !(UIMode == PassengerAppEnumValues.MainScreenViewUIMode.AddressSelecting && ToAddress == null))
				{
					// These checks turn missing data into exceptions, which the catch at the end
					// of the method logs.
					if (FromAddress == null)
					{
						throw new Exception($"{nameof(UIMode)} was {UIMode}, but the {nameof(FromAddress)} was null");
					}
					if (ToAddress == null)
					{
						throw new Exception($"{nameof(UIMode)} was {UIMode}, but the {nameof(ToAddress)} was null");
					}
					if (FromAddress.Address.Coordinates == null)
					{
						throw new Exception($"{nameof(UIMode)} was {UIMode}, but the From {nameof(FromAddress.Address.Coordinates)} was null");
					}
					if (ToAddress.Address.Coordinates == null)
					{
						throw new Exception($"{nameof(UIMode)} was {UIMode}, but the To {nameof(ToAddress.Address.Coordinates)} was null");
					}

					string fromAddressShortDisplayName = FromAddress?.ShortDisplayName;
					string toAddressShortDisplayName = ToAddress?.ShortDisplayName;

					// The pickup and destination pins show the short display names, and tapping
					// them runs the matching bubble commands.
					newPinsToDisplay.Add(new PassengerAppMapPin(CommonMobileEnumValues.MapPinType.FromAddress)
					{
						Location = new Microsoft.Maui.Devices.Sensors.Location(FromAddress.Address.Coordinates.Latitude, FromAddress.Address.Coordinates.Longitude),
						Label = fromAddressShortDisplayName,
						Rotation = 0,
						ClickCommand = FromAddressPinBubbleTappedCommand
					});
					newPinsToDisplay.Add(new PassengerAppMapPin(CommonMobileEnumValues.MapPinType.ToAddress)
					{
						Location = new Microsoft.Maui.Devices.Sensors.Location(ToAddress.Address.Coordinates.Latitude, ToAddress.Address.Coordinates.Longitude),
						Label = toAddressShortDisplayName,
						Rotation = 0,
						ClickCommand = ToAddressPinBubbleTappedCommand
					});
					// The bubble sits on the pickup location. Its anchor depends on both
					// addresses, and its image is built from the selected offer's time and the
					// pickup name.
					var bubbleMapPin = new PassengerAppMapPin(CommonMobileEnumValues.MapPinType.Bubble)
					{
						Location = new Microsoft.Maui.Devices.Sensors.Location(FromAddress.Address.Coordinates.Latitude, FromAddress.Address.Coordinates.Longitude),
						Label = fromAddressShortDisplayName,
						Rotation = 0,
						Anchor = FromAddressBubbleHelper.GetBubblePinAnchorPoint(FromAddress, ToAddress),
						ClickCommand = FromAddressPinBubbleTappedCommand
					};
					// SelectedOffer may be null, in which case a null time string is passed to the
					// image builder.
					bubbleMapPin.ImageSource = await FromAddressBubbleHelper.CreateImageSourceAsync(SelectedOffer?.OfferedTimeString, fromAddressShortDisplayName);

					newPinsToDisplay.Add(bubbleMapPin);
					// The span is fitted to both endpoints, with the other two arguments passed as
					// null.
					newMapSpan = MapHelper.CalculateMapSpanToDisplayAllCoordinates(new List<Microsoft.Maui.Devices.Sensors.Location>()
					{
						new Microsoft.Maui.Devices.Sensors.Location(FromAddress.Address.Coordinates.Latitude, FromAddress.Address.Coordinates.Longitude),
						new Microsoft.Maui.Devices.Sensors.Location(ToAddress.Address.Coordinates.Latitude, ToAddress.Address.Coordinates.Longitude),
					},
					null, null);
					
					// A single curve from pickup to destination is drawn with a fixed colour and a
					// width of 14.
					newDisplayableMapElements = new ObservableCollection<DisplayableMapElement>(
						new List<DisplayableMapElement>()
						{
							new DisplayableMapElement()
							{
								MapElement = MapHelper.GetCurveFromPositions(
									new Microsoft.Maui.Devices.Sensors.Location(FromAddress.Address.Coordinates.Latitude, FromAddress.Address.Coordinates.Longitude),
									new Microsoft.Maui.Devices.Sensors.Location(ToAddress.Address.Coordinates.Latitude, ToAddress.Address.Coordinates.Longitude),
									Color.FromArgb("2AD5BE"), 14f)
							}
						});
				}
				// Driver pins are added in every UI mode. A null list only logs a warning and adds
				// no drivers.
				if (_lastNearTaxiDetails != null)
				{
					foreach (var driverDetail in _lastNearTaxiDetails)
					{
						if (driverDetail != null)
						{
							// With no abilities selected, every driver is shown. Otherwise a
							// driver needs at least one selected ability. Example: selected {3}
							// keeps abilities {1,3}, but skips {1} and skips a null ability list.
							if (SelectedAllAbilityIDs.Count() != 0 && driverDetail.AbilityList?.Any(z => SelectedAllAbilityIDs.Contains(z)) != true)
							{
								continue;
							}
							newPinsToDisplay.Add(new PassengerAppMapPin(CommonMobileEnumValues.MapPinType.FreeDriver)
							{
								Location = new Microsoft.Maui.Devices.Sensors.Location(driverDetail.Latitude, driverDetail.Longitude),
								Label = "",
								Rotation = driverDetail.Bearing,
								DriverId = driverDetail.DriverId
							});
						}
					}
				}
				else
				{
					MobileLogger.Instance.LogWarning($"{nameof(MainScreenViewModel)} at {nameof(RedrawPinsOnMapByUIModeAndAbilitiesAndSetMapElementsAsync)}: {nameof(_lastNearTaxiDetails)} was null!");
				}

				// The span changes only when a route was built. In other modes the user's current
				// map view is kept.
				if (newMapSpan != null)
				{
					SetCustomMapSpan(newMapSpan);
				}
				// In modes without a route this assigns null, which removes any previous curve.
				DisplayableMapElements = newDisplayableMapElements;
				DisplayableMapPins = new ObservableCollection<PassengerAppMapPin>(newPinsToDisplay);
				MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(RedrawPinsOnMapByUIModeAndAbilitiesAndSetMapElementsAsync)}: Finished. Displayed pins: {DisplayableMapPins.Count}");

			}
			catch (Exception ex)
			{
				// Errors here are only logged; unlike the taxi query, no error handler is called.
				MobileLogger.Instance.LogException(ex,
					$"{nameof(MainScreenViewModel)} at {nameof(GetNearTaxiLocationsForFromAddress)}: Exception occured at getting near taxi locations");
			}
		}

		/// <summary>
		/// A null address leaves the UI mode unchanged.
		/// </summary>
		private void HandleOutOfServiceAreaForAddress(UIAddress address, PassengerAppEnumValues.MainScreenViewUIMode? ifNotOutChangeUIModeTo = null)
		{
			if (address == null)
			{
				return;
			}
			// An address with no service area counts as outside the service area, except for a
			// FromAddressPrediction.
			if (address.ServiceAreaId == null && address is not FromAddressPrediction)
			{
				MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(HandleOutOfServiceAreaForAddress)}: The inspected address was out of service area: {address?.ToDebugString()}");
				ChangeUIMode(PassengerAppEnumValues.MainScreenViewUIMode.OutOfServiceArea);
			}
			else
			{
				// When the address is inside the area, a requested mode is applied as given.
				if (ifNotOutChangeUIModeTo.HasValue)
				{
					ChangeUIMode(ifNotOutChangeUIModeTo.Value);
				}
				else
				{
					// With no requested mode, only OutOfServiceArea is left, returning to
					// AddressSelecting. Any other mode stays as it is.
					if (UIMode == PassengerAppEnumValues.MainScreenViewUIMode.OutOfServiceArea)
					{
						ChangeUIMode(PassengerAppEnumValues.MainScreenViewUIMode.AddressSelecting);
					}
				}
			}
		}

		/// <summary>
		/// Declared async void, so its exceptions are handled inside and do not reach the caller.
		/// </summary>
		private async void OpenRoutePlanner(PassengerAppEnumValues.RoutePlannerFocusMode focusToEntry)
		{
			try
			{
				// The UI is locked and GPS correction stopped before navigating. The finally block
				// unlocks the UI even if pushing the modal fails.
				await LockUserInterfaceAsync();
				StopGpsCorrection();
				
				MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OpenRoutePlanner)}: Opening route planner modal. Focusing to: {focusToEntry}");

				// The planner receives the current addresses, the field to focus and the last
				// known user coordinates, which can be null. It reports back through
				// OnRoutePlannerAddressesChanged.
				await Navigation.PushModalAsync<RoutePlannerViewModel>((vm, v) => vm.Initalize(FromAddress, ToAddress, OnRoutePlannerAddressesChanged, focusToEntry, _lastKnownUserLocation?.Latitude, _lastKnownUserLocation?.Longitude), animated: true);
			}
			catch (Exception ex)
			{
				UIHelpers.CommonRuntimeErrorHandler.HandleRuntimeException(ex,
					$"{nameof(MainScreenViewModel)} at {nameof(OpenRoutePlanner)}: Exception occured at opening {nameof(RoutePlannerViewModel)}.",
					"MainScreenViewModelErrorOpenRoutePlanner");
			}
			finally
			{
				UnlockUserInterfaceAsync();
			}
		}

		/// <summary>
		/// Both addresses are replaced, even with null values.
		/// </summary>
		private void OnRoutePlannerAddressesChanged(UIAddress fromAddress, UIAddress toAddress)
		{
			try
			{
				MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OnRoutePlannerAddressesChanged)}: Setting Addresses from {nameof(RoutePlannerViewModel)}: {nameof(fromAddress)}: {fromAddress?.ToDebugString()}, {nameof(toAddress)}: {toAddress?.ToDebugString()}");
				FromAddress = fromAddress;
				ToAddress = toAddress;

				// With no destination, the pickup address decides between the out-of-area mode and
				// AddressSelecting.
				if (ToAddress == null)
				{
					HandleOutOfServiceAreaForAddress(FromAddress, ifNotOutChangeUIModeTo: PassengerAppEnumValues.MainScreenViewUIMode.AddressSelecting);
				}

				// An offer is requested only when both addresses are set, and it is not awaited.
				if (FromAddress != null && ToAddress != null)
				{
					
					GetOfferAsync();
				}
				else
				{
					// Otherwise the map centres on the pickup address, which may be null here.
					MoveMapCenterTo(FromAddress);
				}
			}
			catch (Exception ex)
			{
				UIHelpers.CommonRuntimeErrorHandler.HandleRuntimeException(ex,
					$"{nameof(MainScreenViewModel)} at {nameof(OnRoutePlannerAddressesChanged)}: Exception occured at setting addresses from {nameof(RoutePlannerViewModel)}.",
					"MainScreenViewModelErrorOnSettingAddressesFromRoutePlanner");
			}
		}

		/// <summary>
		/// Declared async void, so all errors go to the handler with InternetErrorTryAgainKey.
		/// </summary>
		private async void OnFavouritePlaceSelectedForToAddress(UIAddress selectedAddress)
		{
			try
			{
				// GPS correction is stopped before the null check, so it stops even when no place
				// was selected.
				StopGpsCorrection();
				if (selectedAddress == null)
				{
					MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OnFavouritePlaceSelectedForToAddress)}: {nameof(selectedAddress)} was null");
					return;
				}
				MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(OnFavouritePlaceSelectedForToAddress)}: Favourite place selected for {nameof(ToAddress)}. {nameof(selectedAddress)}: {selectedAddress?.ToDebugString()}");
				await LockUserInterfaceAsync();
				// The favourite's saved coordinates are reverse geocoded to get a full address.
				var geocodedToAddress = await GeoLogic.ReverseGeocodeAddress(new Microsoft.Maui.Devices.Sensors.Location(selectedAddress.Address.Coordinates.Latitude, selectedAddress.Address.Coordinates.Longitude));
				
				if (geocodedToAddress != null)
				{
					// The custom name and the saved coordinates are copied onto the result, so the
					// destination stays at the exact saved point rather than the geocoded one.
					geocodedToAddress.ClientCustomName = selectedAddress.ClientCustomName;
					geocodedToAddress.Address.Coordinates = selectedAddress.Address.Coordinates;
					ToAddress = geocodedToAddress;

					// If geocoding returned null, the destination is left unchanged and no offer
					// is requested.
					if (ToAddress != null && FromAddress != null)
					{
						GetOfferAsync();
					}
				}

			}
			catch (Exception ex)
			{
				UIHelpers.CommonRuntimeErrorHandler.HandleRuntimeException(ex,
					$"{nameof(MainScreenViewModel)} at {nameof(OnFavouritePlaceSelectedForToAddress)}: Exception occured at setting addresses from {nameof(MainScreenViewModel)}. {nameof(selectedAddress)}: {selectedAddress}",
					InternetErrorTryAgainKey);
			}
			finally
			{
				UnlockUserInterfaceAsync();
			}
		}
	}
}
