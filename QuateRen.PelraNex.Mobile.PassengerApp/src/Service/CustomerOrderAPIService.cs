/*
 * Wraps the passenger app's server operations as async methods that each return a typed result
 * object. These cover geocoding and place search, price offers, booking, ride polling, rating,
 * delay handling, fee sharing, pending payments, complaints, lost luggage and preorders. Caller
 * arguments go into a request built by a factory lambda passed to CreateApiRequest, which is
 * posted to the URL that GeneratePostURLForMethod derives from an endpoint name. The answer then
 * passes through HandleApiAnswer, and selected fields are copied onto the result. The methods
 * share no state with each other beyond what the constructor hands to ApiBase, so they can be
 * called in any order. Only GetOffer and RequestRide time their Post call and write process-audit
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerAfterRideRating;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerApplicationStartValidation;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerChangeAddress;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerPollRide;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.RecentRide;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.RideDelay;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRideDisclaim;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRideFeeSharing;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations.GetOfferUpdates;
using QuateRen.PelraNex.ServiceData.DTOs.LostLuggage;
using QuateRen.PelraNex.ServiceData.DTOs.ProcessAudit;
using QuateRen.PelraNex.ServiceData.DTOs.Ride;
using QuateRen.PelraNex.ServiceData.DTOs.Ride.Complaint;
using QuateRen.PelraNex.Mobile.Common.Cache;
using QuateRen.PelraNex.Mobile.Common.Communication;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Services;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiRequests;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Service
{
    /// <summary>
    /// Client for the ride-ordering server. Every public method follows one shape: build the
    /// request through CreateApiRequest, post it with a fresh HTTPCommunicator, let HandleApiAnswer
    /// fill the shared result fields, then copy payload fields only when result.Success is true.
    /// Any exception inside the try is handed to HandleApiException with a translated message, so
    /// callers receive a result object instead of an exception. The only exceptions to this are the
    /// argument checks in GetOfferUpdatesAsync.
    /// </summary>
    public class CustomerOrderAPIService : ApiBase
    {
        /// <summary>
        /// This tag identifies every debug entry written by this service.
        /// </summary>
        private const string TAG = "CustomerOrderAPI";

        /// <summary>
        /// apiPath and the preference cache are passed straight to ApiBase, and this class declares
        /// no instance fields of its own. CreateApiRequest, GeneratePostURLForMethod,
        /// HandleApiAnswer and HandleApiException are used unqualified and are not declared here,
        /// so they come from ApiBase, and any state they rely on lives there.
        /// </summary>
        public CustomerOrderAPIService(string apiPath, PreferenceCacheBase preferenceCacheInstance) : base(apiPath, preferenceCacheInstance)
        {
            MobileLogger.Instance.LogDebug(TAG, $"CustomerOrderAPIService instantiation.");
        }

        /// <summary>
        /// One endpoint, AddressGeocodingWithServiceArea, serves both text search and coordinate
        /// lookup. searchString, latitude and longitude are forwarded as given, and nothing here
        /// requires the text or both coordinates to be present. Any combination, including all
        /// three null, is sent to the server.
        /// </summary>
        public async Task<GeocodeAPIResponse> GeocodeReverseGeocode(string searchString, double? latitude, double? longitude, bool poiCheckNeeded)
        {
            // Null coordinates interpolate as empty text, so a text-only search logs "Latitude: ,
            // Longitude: " rather than the word null.
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(GeocodeReverseGeocode)} call. SearchString: {searchString}, Latitude: {latitude}, Longitude: {longitude}, {nameof(poiCheckNeeded)}: {poiCheckNeeded}");
            // The result is created before the try so that the catch block has an object to fill.
            // The method therefore returns a non-null result on every path that gets past this
            // line.
            GeocodeAPIResponse result = new GeocodeAPIResponse();
            try
            {
                // WithoutPOICheck is the inverse of poiCheckNeeded. Passing true here therefore
                // sends false to the server.
                var request = CreateApiRequest<AddressGeocodingWithServiceAreaRequest>(() => new AddressGeocodingWithServiceAreaRequest()
                {
                    Address = searchString,
                    Latitude = latitude,
                    Longitude = longitude,
                    WithoutPOICheck = !poiCheckNeeded,
                });

                // GeneratePostURLForMethod is called once for this log line and again for the Post
                // itself. Renaming the endpoint means changing both string literals, or the log
                // shows a different URL from the one actually used.
                MobileLogger.Instance.LogCommunication($"{nameof(GeocodeReverseGeocode)} API call execution started. RequestURL: {GeneratePostURLForMethod("AddressGeocodingWithServiceArea")}, Request: {request.ToDebugString()}");
                // apiResponse gets no initializer. The compiler still accepts its use after the
                // using block, because an exception from Post leaves the try before any read.
                AddressGeocodingWithServiceAreaResponse apiResponse;
				using (var httpCommunicator = new HTTPCommunicator())
				{
					// The using block disposes the communicator immediately after each call, so no
					// connection object is shared between methods.
					apiResponse = await httpCommunicator.Post<AddressGeocodingWithServiceAreaRequest, AddressGeocodingWithServiceAreaResponse>(
						request,
						GeneratePostURLForMethod("AddressGeocodingWithServiceArea"),
						Common.Entities.ApiResponses.ApiErrorHandlingMode.ThrowOnUnsuccessfulResponse);
				}

                // HandleApiAnswer is called before the Addresses check, so result.Success reflects
                // the server answer at the moment the check decides whether to throw.
                HandleApiAnswer(apiResponse, result);

                // When Success is false, result.Addresses keeps whatever value the response type's
                // constructor gave it, because nothing here assigns it.
                if (result.Success)
                {
                    if (apiResponse.Addresses is null)
                    {
                        // A successful geocoding answer must contain an address list. A null list
                        // throws, and the catch block reports the geocoding error message.
                        throw new ArgumentNullException($"{nameof(GeocodeReverseGeocode)}: APIResponse.{nameof(apiResponse.Addresses)} was unexcepted null");
                    }

                    // The response's Addresses value is assigned to the result as is, without
                    // filtering or reordering.
                    result.Addresses = apiResponse.Addresses;
                }
            }
            catch (Exception ex)
            {
                // ErrorMessageOnGeocodingOrReverseGeocoding is looked up in the current culture at
                // the time of the failure. A caller therefore gets text in the language that is
                // active when the exception happens.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageOnGeocodingOrReverseGeocoding"));
            }

            // This entry is written after the catch, so it appears once for successful and failed
            // calls alike.
            MobileLogger.Instance.LogCommunication($"{nameof(GeocodeReverseGeocode)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Asks RideOrderQuotationsV2 for price offers between two addresses, narrowed by ability
        /// ids and optional POI ids. ReturnUnsuccessfulResponse is passed, and the audit entry
        /// below reads apiResponse?.Success and apiResponse?.Message. The audit therefore records
        /// whatever answer object Post hands back, and records 'f' when there is none.
        /// </summary>
        public async Task<GetOfferAPIResponse> GetOffer(Address addressFrom, Address addressTo, List<long> abilityIDs, long? fromAddressPOIId, long? toAddressPOIId)
        {
            // addressFrom and abilityIDs are read null-conditionally here, and the log shows an
            // empty value for each one that is null.
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(GetOffer)} call. AddressFrom: {addressFrom?.ToDebugString()}, AddressTo: {addressTo.ToDebugString()}, AbilityIDs: {abilityIDs?.ToDebugString()}");
            GetOfferAPIResponse result = new GetOfferAPIResponse();
            try
            {
                // abilityIDs, fromAddressPOIId and toAddressPOIId may each be null. They are
                // placed on the request unchanged, with no defaulting.
                var request = CreateApiRequest<CustomerRideOrderOfferRequest>(() => new CustomerRideOrderOfferRequest()
                {
                    AddressFrom = addressFrom,
                    AddressTo = addressTo,
                    AbilityIds = abilityIDs,
                    FromPOIId = fromAddressPOIId,
                    ToPOIId = toAddressPOIId
                });

                // The request is serialized into the log before the stopwatch starts, so the time
                // spent logging is not part of the audited duration.
                MobileLogger.Instance.LogCommunication($"{nameof(GetOffer)} API call execution started. RequestURL: {GeneratePostURLForMethod("RideOrderQuotationsV2")}, Request: {request.ToDebugString()}");
                // apiResponse starts as null so that the null-conditional reads in the audit line
                // work whatever Post returned.
                CustomerRideOrderOfferResponse apiResponse = null;
                // A new Stopwatch is created on each call, so timings never carry over between
                // calls.
                var elapsedTimeWatch = new Stopwatch();
                using (var httpCommunicator = new HTTPCommunicator())
				{

					// The stopwatch covers only the Post call, not request building or logging. If
					// Post throws, Stop is never reached and no timing is audited; the catch block
					// records zero instead.
					elapsedTimeWatch.Start();
					// The third argument is ReturnUnsuccessfulResponse, unlike
					// GeocodeReverseGeocode and GetOfferUpdatesAsync, which pass
					// ThrowOnUnsuccessfulResponse. Changing it alters which path, HandleApiAnswer
					// or the catch block, sees an unsuccessful answer.
					apiResponse = await httpCommunicator.Post<CustomerRideOrderOfferRequest, CustomerRideOrderOfferResponse>(
											request,
											GeneratePostURLForMethod("RideOrderQuotationsV2"),
											Common.Entities.ApiResponses.ApiErrorHandlingMode.ReturnUnsuccessfulResponse);
					// Stop is inside the using block. Disposing the communicator therefore does
					// not count toward Elapsed.
					elapsedTimeWatch.Stop();
				}

                // The audit text that follows begins with Elapsed.TotalMilliseconds in the custom
                // format "00000" plus a status letter. For example, 842.3 ms with success gives
                // "00842t", and 123456.7 ms gives "123457t", because the format pads to five
                // digits and rounds but does not truncate. The message, both coordinates and both
                // POI ids follow, each wrapped in an anonymous object. addressFrom?.Coordinates
                // short-circuits to null when addressFrom is null.
                HandleApiAnswer(apiResponse, result);
                // This audit entry is written before the Offers null check below. If the server
                // reports success but Offers is null, the check throws, and the catch block writes
                // a second GetOffer audit entry for the same call: first an entry ending in 't',
                // then one with "00000f".
                AuditLogger.Instance.Log(
                    ProcessAuditActionEnum.GetOffer,
                    $"{elapsedTimeWatch.Elapsed.TotalMilliseconds:00000}{(apiResponse?.Success ?? false ? 't' : 'f')}, {new { message = apiResponse?.Message }.ToDebugString()}, {new { addressFrom = addressFrom?.Coordinates.ToDebugString() }.ToDebugString()}, {new { addressTo = addressTo?.Coordinates.ToDebugString() }.ToDebugString()}, {new { fromAddressPOIId = fromAddressPOIId.ToDebugString() }.ToDebugString()}, {new { toAddressPOIId = toAddressPOIId.ToDebugString() }.ToDebugString()}");

                // The Offers check and the Tariff mapping run only after the audit line. An audit
                // entry ending in 't' can therefore still be followed by a failed result.
                if (result.Success)
                {
                    // A successful answer without an offer list counts as a failure. The thrown
                    // exception is caught below and turned into the GetOffer error message.
                    if (apiResponse.Offers is null)
                    {
                        // The thrown exception is caught a few lines below, in the same method. It
                        // never reaches the caller.
                        throw new ArgumentNullException($"APIResponse.{nameof(apiResponse.Offers)} was unexcepted null, on {nameof(GetOffer)} API call");
                    }

                    // Offers is set before Tariff is built. If building the Tariff threw,
                    // result.Offers would already hold the list while HandleApiException marks the
                    // call as failed.
                    result.Offers = apiResponse.Offers;
                    // The server's local fee fields are renamed onto the client Tariff: LocalFee
                    // becomes BaseFare, LocalKmFee becomes KilometerFare and LocalWaitFee becomes
                    // MinuteFare. A missing Tariff leaves result.Tariff null while the Offers are
                    // still returned.
                    result.Tariff = apiResponse.Tariff != null
                        ? new Entites.Tariff()
                        {
                            BaseFare = apiResponse.Tariff.LocalFee,
                            KilometerFare = apiResponse.Tariff.LocalKmFee,
                            MinuteFare = apiResponse.Tariff.LocalWaitFee,
                            Currency = apiResponse.Tariff.Currency,
                        }
                        : null;
                }
            }
            catch (Exception ex)
            {
                // ex.ToString() contains the exception type, message and stack trace, including
                // inner exceptions. This audit entry is usually much longer than the one from the
                // normal path.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageOnGetOffer"));
                // The exception path has no measured time, so TimeSpan.Zero yields the fixed
                // "00000" prefix and the status is always 'f'. The message field holds the full
                // exception text rather than the server message.
                AuditLogger.Instance.Log(ProcessAuditActionEnum.GetOffer, $"{TimeSpan.Zero.TotalMilliseconds:00000}f, {new { message = ex.ToString() }.ToDebugString()}, {new { addressFrom = addressFrom?.Coordinates.ToDebugString() }.ToDebugString()}, {new { addressTo = addressTo?.Coordinates.ToDebugString() }.ToDebugString()}, {new { fromAddressPOIId = fromAddressPOIId.ToDebugString() }.ToDebugString()}, {new { toAddressPOIId = toAddressPOIId.ToDebugString() }.ToDebugString()}");
            }

            // One finishing communication entry is written regardless of how many audit entries
            // the call produced.
            MobileLogger.Instance.LogCommunication($"{nameof(GetOffer)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Refreshes offers around a pickup point only. The request carries AddressFrom, AbilityIds
        /// and FromPOIId, with no destination address and no destination POI. There is no
        /// stopwatch, no audit entry and no Tariff mapping, so result.Tariff is never set by this
        /// method.
        /// </summary>
        public async Task<GetOfferUpdatesAPIResponse> GetOfferUpdatesAsync(GetOfferUpdatesAPIRequest request)
        {
            // This log line runs before the null checks, so it uses null-conditional access on
            // request and AddressFrom.
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(GetOfferUpdatesAsync)} call. AddressFrom: {request?.AddressFrom?.ToDebugString()}, AbilityIDs: {request?.AbilityIds?.ToDebugString()}");

            // These checks sit outside the try block. A null request or a null AddressFrom reaches
            // the caller as an exception and is not converted into a failed result like the other
            // errors.
            request.ThrowIfNull(nameof(request));
            // Only request and request.AddressFrom are checked. A null AbilityIds or FromPOIId
            // passes through to the server.
            request.AddressFrom.ThrowIfNull(nameof(request.AddressFrom));

            // The result is created only after both checks pass. A failing check leaves the method
            // before any result exists.
            GetOfferUpdatesAPIResponse result = new GetOfferUpdatesAPIResponse();

            try
            {
                // The local is named apiRequest because the parameter already uses the name
                // request. The lambda reads from request, the caller's object, and fills the
                // server request type.
                var apiRequest = CreateApiRequest<GetOfferUpdatesRequest>(() => new GetOfferUpdatesRequest()
                {
                    AbilityIds = request.AbilityIds,
                    AddressFrom = request.AddressFrom,
                    FromPOIId = request.FromPOIId,
                });

                // The URL logged here comes from the same endpoint name used in the Post call and
                // in the response log below. All three literals must change together.
                MobileLogger.Instance.LogCommunication($"{nameof(GetOfferUpdatesAsync)} API call execution started. RequestURL: {GeneratePostURLForMethod("GetOfferUpdatesV2")}, Request: {apiRequest.ToDebugString()}");
                // apiResponse starts as null, but the response log below reads
                // apiResponse.ToDebugString() without a null-conditional.
                GetOfferUpdatesResponse apiResponse = null;
				using (var httpCommunicator = new HTTPCommunicator())
				{
					// ThrowOnUnsuccessfulResponse is passed here, as in GeocodeReverseGeocode.
					apiResponse = await httpCommunicator.Post<GetOfferUpdatesRequest, GetOfferUpdatesResponse>(
						apiRequest,
						GeneratePostURLForMethod("GetOfferUpdatesV2"),
						Common.Entities.ApiResponses.ApiErrorHandlingMode.ThrowOnUnsuccessfulResponse);
				}

                // This method logs the raw server answer as well as the final result, so a
                // GetOfferUpdatesV2 call produces two communication log entries on the way out.
                MobileLogger.Instance.LogCommunication($"{nameof(GetOfferUpdatesAsync)} API call execution finished. RequestURL: {GeneratePostURLForMethod("GetOfferUpdatesV2")}, Response: {apiResponse.ToDebugString()}");

                // The raw response has already been logged, so HandleApiAnswer sees an answer that
                // is already on record even if it then marks the result as failed.
                HandleApiAnswer(apiResponse, result);

                // result.Success, not apiResponse.Success, drives this branch, so whatever
                // HandleApiAnswer decided is what counts.
                if (result.Success)
                {
                    // As in GetOffer, success without an offer list is turned into a failure
                    // through the catch block.
                    if (apiResponse.Offers is null)
                    {
                        throw new ArgumentNullException($"{nameof(apiResponse)}.{nameof(apiResponse.Offers)} was unexcepted null, on {nameof(GetOfferUpdatesAsync)} API call");
                    }

                    // Offers is the only payload field copied. Any other data in
                    // GetOfferUpdatesResponse stays unused.
                    result.Offers = apiResponse.Offers;
                }
            }
            catch (Exception ex)
            {
                // The error message key is specific to offer updates, so the caller can tell its
                // failures apart from those of GetOffer.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageOnGetOfferUpdates"));
            }

            // This closing entry says "method finished" instead of "API call execution finished",
            // so a log search on that phrase does not match GetOfferUpdatesAsync.
            MobileLogger.Instance.LogCommunication($"{nameof(GetOfferUpdatesAsync)} method finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Fetches the current state of one ride by its id from the PollRide endpoint, using
        /// ThrowOnUnsuccessfulResponse. Each call is independent and keeps no state, so a caller
        /// polling repeatedly gets a fresh result object every time.
        /// </summary>
        public async Task<PollRideStateAPIResponse> PollRide(long rideId)
        {
            // Only the ride id is logged on entry. The response details appear in the finishing
            // log through result.ToDebugString().
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(PollRide)} call. {nameof(rideId)}: {rideId}");
            PollRideStateAPIResponse result = new PollRideStateAPIResponse();
            try
            {
                // The request carries nothing but the ride id. Any identity or session data is
                // added by CreateApiRequest, not here.
                var request = CreateApiRequest<PollRideRequest>(() => new PollRideRequest()
                {
                    RideId = rideId
                });

                // The PollRide literal is used twice, once here and once in Post, and both must
                // stay equal.
                MobileLogger.Instance.LogCommunication($"{nameof(PollRide)} API call execution started. RequestURL: {GeneratePostURLForMethod("PollRide")}, Request: {request.ToDebugString()}");
                PollRideResponse apiResponse = null;
				using (var httpCommunicator = new HTTPCommunicator())
				{
					apiResponse = await httpCommunicator.Post<PollRideRequest, PollRideResponse>(
						request,
						GeneratePostURLForMethod("PollRide"),
						Common.Entities.ApiResponses.ApiErrorHandlingMode.ThrowOnUnsuccessfulResponse);
				}

                // If HandleApiAnswer leaves Success false, none of the twelve driver fields or
                // seven ride fields below are touched.
                HandleApiAnswer(apiResponse, result);

                // The RideInfo check comes before every assignment. A throw there therefore leaves
                // all driver and ride fields on the result at their defaults, not partly filled.
                if (result.Success)
                {
                    // RideInfo is required on success, while DriverInfo is optional. When
                    // DriverInfo is null, every driver field below is set to null and the ride
                    // fields are still filled.
                    if (apiResponse.RideInfo is null)
                    {
                        // Only the parameter name "RideInfo" is given to the exception, and it is
                        // caught in this method's own catch block.
                        throw new ArgumentNullException(nameof(apiResponse.RideInfo));
                    }

                    // Each driver field is read separately with null-conditional access. A missing
                    // DriverInfo therefore clears the previous driver data on the result instead
                    // of leaving it unchanged.
                    result.RegistrationPlate = apiResponse.DriverInfo?.RegistrationPlate;
                    // CarBrand and CarType come from the same DriverInfo object as the plate, so
                    // all vehicle fields describe the same driver.
                    result.CarBrand = apiResponse.DriverInfo?.CarBrand;
                    result.CarType = apiResponse.DriverInfo?.CarType;
                    result.DriverFirstName = apiResponse.DriverInfo?.FirstName;
                    result.ProfilPicture = apiResponse.DriverInfo?.ProfilPicture;
                    result.BrandName = apiResponse.DriverInfo?.BrandName;
                    // Latitude, longitude and bearing are copied together, so a caller can place
                    // and rotate the driver marker from a single poll result.
                    result.DriverLatitude = apiResponse.DriverInfo?.DriverLatitude;
                    result.DriverLongitude = apiResponse.DriverInfo?.DriverLongitude;
                    result.DriverBearing = apiResponse.DriverInfo?.DriverBearing;
                    result.DriverRating = apiResponse.DriverInfo?.DriverRating;
                    result.DriverPhoneNumber = apiResponse.DriverInfo?.DriverPhoneNumber;
                    // DriverId is null both when DriverInfo is absent and when the server sends a
                    // DriverInfo without an id. A caller cannot tell these two cases apart from
                    // the result alone.
                    result.DriverId = apiResponse.DriverInfo?.DriverId;

                    // The ride fields read RideInfo directly without null-conditionals, which the
                    // earlier null check permits.
                    result.RideState = apiResponse.RideInfo.RideState;
                    result.RideId = apiResponse.RideInfo.Id;
                    // RideCreatedDate and EstimatedArriveDate are copied without any time zone
                    // conversion.
                    result.RideCreatedDate = apiResponse.RideInfo.CreatedDate;
                    result.EstimatedArriveDate = apiResponse.RideInfo.EstimatedArriveDate;
                    // The server names AddressFrom and AddressTo become FromAddress and ToAddress
                    // on the result.
                    result.FromAddress = apiResponse.RideInfo.AddressFrom;
                    result.ToAddress = apiResponse.RideInfo.AddressTo;
                    // IsRated is copied on every successful poll, so the client can read the
                    // rating state of the ride from the same answer that carries its state.
                    result.IsRated = apiResponse.RideInfo.IsRated;
                }
            }
            catch (Exception ex)
            {
                // All poll failures, including a missing RideInfo, report the same
                // ErrorMessageOnPollRide text.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageOnPollRide"));
            }

            // The finishing log serializes the whole result, including driver phone number and
            // coordinates, on each poll.
            MobileLogger.Instance.LogCommunication($"{nameof(PollRide)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Books a ride using values from an earlier offer. offeredFareLower, offeredTimeInSec,
        /// distanceInMeter and offerGot are sent back as EstimatedPriceLower, EstimatedTimeInSec,
        /// DistanceInMeter and LastEstimationTime. It uses ReturnUnsuccessfulResponse, times the
        /// Post call and writes RequestRide audit entries the same way GetOffer does.
        /// </summary>
        public async Task<RequestRideAPIReponse> RequestRide(Address addressFrom, Address addressTo,
            Common.Entities.CommonMobileEnumValues.PaymentModeType paymentMode, string noteToDriver, double offeredFareLower,
            int offeredTimeInSec, int distanceInMeter, DateTime offerGot, long? cardId, List<long> selectedAbilities,
            long? voucherId, long? fromPoiId, long? toPoiId, string b2bAssetId, Common.Entities.CommonMobileEnumValues.B2BPaymentOptionType? b2bPaymentOptionType, string b2bCostCenterName)
        {
            // Card, voucher and B2B values are logged through ToDebugString on their nullable
            // types. The note to the driver and the abilities list are left out of this entry.
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(RequestRide)} call. AddressFrom: {addressFrom?.Coordinates.ToDebugString()}, AddressTo: {addressTo?.Coordinates.ToDebugString()}, PaymentMode: {paymentMode}, CardID: {cardId.ToDebugString()}, VoucherId: {voucherId.ToDebugString()}, AssetType: {b2bPaymentOptionType.ToDebugString()}, AssetId: {b2bAssetId.ToDebugString()}, CostCenterName: {b2bCostCenterName.ToDebugString()}");
            RequestRideAPIReponse result = new RequestRideAPIReponse();
            try
            {
                // The client payment mode is converted through
                // EnumMapper.MapPaymentModeToPaymentType, and cardId is sent as
                // SimplePayRegistrationId. AssetType stays null when b2bPaymentOptionType has no
                // value; otherwise it goes through MapB2BPaymentOptionTypeToCustomerAssetType. The
                // other values, including null ones, are copied unchanged.
                var request = CreateApiRequest<RideOrderRequest>(() => new RideOrderRequest()
                {
                    AddressFrom = addressFrom,
                    AddressTo = addressTo,
                    PaymentMethod = EnumMapper.MapPaymentModeToPaymentType(paymentMode),
                    Comment = noteToDriver,
                    EstimatedPriceLower = offeredFareLower,
                    EstimatedTimeInSec = offeredTimeInSec,
                    DistanceInMeter = distanceInMeter,
                    LastEstimationTime = offerGot,
                    SimplePayRegistrationId = cardId,
                    AbilityId = selectedAbilities,
                    VoucherId = voucherId,
                    FromPOIId = fromPoiId,
                    ToPOIId = toPoiId,
                    AssetId = b2bAssetId,
                    AssetType = b2bPaymentOptionType.HasValue ? Common.Entities.CommonMobileMappers.MapB2BPaymentOptionTypeToCustomerAssetType(b2bPaymentOptionType.Value) : null,
                    CostCenterName = b2bCostCenterName,
                });

                // The serialized request in this entry includes the comment to the driver, which
                // the earlier debug log left out.
                MobileLogger.Instance.LogCommunication($"{nameof(RequestRide)} API call execution started. RequestURL: {GeneratePostURLForMethod("RequestRide")}, Request: {request.ToDebugString()}");
                // apiResponse starts as null so that the failure branch and the audit line can
                // read it null-conditionally.
                RideOrderResponse apiResponse = null;
                // As in GetOffer, a new Stopwatch per call keeps the audited duration limited to
                // this booking.
                var elapsedTimeWatch = new Stopwatch();
				using (var httpCommunicator = new HTTPCommunicator())
				{
					// Timing starts only after the request was built and logged.
					elapsedTimeWatch.Start();
					// ReturnUnsuccessfulResponse is passed here, so the failure branch further
					// down can read CustomerCards and ISSPError from the returned answer.
					apiResponse = await httpCommunicator.Post<RideOrderRequest, RideOrderResponse>(
						request,
						GeneratePostURLForMethod("RequestRide"),
						Common.Entities.ApiResponses.ApiErrorHandlingMode.ReturnUnsuccessfulResponse);
					// Stop is reached only when Post returns. An exception skips it and leads to
					// the zero-time audit entry in the catch block.
					elapsedTimeWatch.Stop();
				}

                // The audit entry that follows uses the same leading format as GetOffer. For
                // example, 1500.4 ms with failure gives "01500f", followed by the message, both
                // coordinates, the payment mode, card, voucher and the three B2B values.
                HandleApiAnswer(apiResponse, result);

                // This audit entry is written for both success and failure, before result.Success
                // is examined. It logs the payment mode, card, voucher and B2B fields so that a
                // rejected booking can be matched to what was sent.
                AuditLogger.Instance.Log(ProcessAuditActionEnum.RequestRide,
                    $"{elapsedTimeWatch.Elapsed.TotalMilliseconds:00000}{(apiResponse?.Success ?? false ? 't' : 'f')}, {new { message = apiResponse?.Message }.ToDebugString()}, {new { addressFrom = addressFrom?.Coordinates.ToDebugString() }.ToDebugString()}, {new { addressTo = addressTo?.Coordinates.ToDebugString() }.ToDebugString()}, {new { paymentMode = paymentMode }.ToDebugString()}, {new { cardId = cardId.ToDebugString() }.ToDebugString()}, {new { voucherId = voucherId.ToDebugString() }.ToDebugString()}, {new { b2bPaymentOptionType = b2bPaymentOptionType.ToDebugString() }.ToDebugString()}, {new { b2bAssetId = b2bAssetId.ToDebugString() }.ToDebugString()}, {new { b2bCostCenterName = b2bCostCenterName.ToDebugString() }.ToDebugString()}");

                // On success the only value taken is RideId from RideDetails. CustomerCards and
                // the SimplePay flag are read only in the else branch.
                if (result.Success)
                {
                    // A successful booking must carry RideDetails. When it is null, the throw
                    // expression sends control to the catch block, which marks the result failed
                    // and writes a second RequestRide audit entry with "00000f".
                    result.RideId = (apiResponse.RideDetails ?? throw new ArgumentNullException(nameof(apiResponse.RideDetails), "A visszakapott adat nem lehet null értékű")).RideId;
                }
                else
                {
                    // On failure apiResponse can still be null, so both reads are
                    // null-conditional. IsSimplePayPaymentError falls back to false when no answer
                    // arrived.
                    result.CustomerCards = apiResponse?.CustomerCards;
                    // ISSPError on the server answer becomes IsSimplePayPaymentError on the
                    // result.
                    result.IsSimplePayPaymentError = apiResponse?.ISSPError ?? false;
                }
            }
            catch (Exception ex)
            {
                // The catch block logs the same payment and B2B fields as the normal audit entry,
                // so both kinds of RequestRide entry can be compared field by field.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageOnRequestRide"));
                // ex.ToString() takes the place of the server message in this entry, so the
                // message part carries the stack trace.
                AuditLogger.Instance.Log(ProcessAuditActionEnum.RequestRide, $"{TimeSpan.Zero.TotalMilliseconds:00000}f, {new { message = ex.ToString() }.ToDebugString()}, {new { addressFrom = addressFrom?.Coordinates.ToDebugString() }.ToDebugString()}, {new { addressTo = addressTo?.Coordinates.ToDebugString() }.ToDebugString()}, {new { paymentMode = paymentMode }.ToDebugString()}, {new { cardId = cardId.ToDebugString() }.ToDebugString()}, {new { voucherId = voucherId.ToDebugString() }.ToDebugString()}, {new { b2bPaymentOptionType = b2bPaymentOptionType.ToDebugString() }.ToDebugString()}, {new { b2bAssetId = b2bAssetId.ToDebugString() }.ToDebugString()}, {new { b2bCostCenterName = b2bCostCenterName.ToDebugString() }.ToDebugString()}");
            }

            // This finishing entry is written whether the booking succeeded, was rejected or
            // threw.
            MobileLogger.Instance.LogCommunication($"{nameof(RequestRide)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Sends a CustomerRideDisclaimRequest to the DeclineRide endpoint for one ride id. Nothing
        /// beyond the base result fields is read from the answer.
        /// </summary>
        public async Task<DeclineRideAPIResponse> DeclineRide(long rideId)
        {
            // The decline call is logged with only its ride id.
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(DeclineRide)} call. {nameof(rideId)}: {rideId}");
            DeclineRideAPIResponse result = new DeclineRideAPIResponse();
            try
            {
                // The request type and the endpoint have different names,
                // CustomerRideDisclaimRequest and DeclineRide. Search for both when tracing this
                // call.
                var request = CreateApiRequest<CustomerRideDisclaimRequest>(() => new CustomerRideDisclaimRequest()
                {
                    RideId = rideId
                });

                // DeclineRide appears here and in the Post call, and the two literals must match.
                MobileLogger.Instance.LogCommunication($"{nameof(DeclineRide)} API call execution started. RequestURL: {GeneratePostURLForMethod("DeclineRide")}, Request: {request.ToDebugString()}");
                CustomerRideDisclaimResponse apiResponse = null;
				using (var httpCommunicator = new HTTPCommunicator())
				{
					// No error-handling mode is passed here, so the communicator's default mode is
					// used. This also applies to every Post call below that omits the third
					// argument.
					apiResponse = await httpCommunicator.Post<CustomerRideDisclaimRequest, CustomerRideDisclaimResponse>(
						request,
						GeneratePostURLForMethod("DeclineRide"));
				}
            
                // No branch on result.Success follows. The result carries only what
                // HandleApiAnswer and, on exceptions, HandleApiException put into it.
                HandleApiAnswer(apiResponse, result);
            }
            catch (Exception ex)
            {
                // Failures use the key ErrorMessageOnDeclineOrder, which does not match the method
                // name, when looking up translations.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageOnDeclineOrder"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(DeclineRide)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Asks the GetRideState endpoint whether the customer is in a ride. rideId is nullable and
        /// is forwarded as is, so a null id reaches the server unchanged.
        /// </summary>
        public async Task<GetRideInfoAPIResponse> GetRideInfos(long? rideId)
        {
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(GetRideInfos)} call. {nameof(rideId)}: {rideId}");
            GetRideInfoAPIResponse result = new GetRideInfoAPIResponse();
            try
            {
                // The request type is GetCustomerRideStateRequest, while the method is named
                // GetRideInfos and the endpoint GetRideState.
                var request = CreateApiRequest<GetCustomerRideStateRequest>(() => new GetCustomerRideStateRequest()
                {
                    RideId = rideId
                });

                // The endpoint name GetRideState appears both here and in the Post call.
                MobileLogger.Instance.LogCommunication($"{nameof(GetRideInfos)} API call execution started. RequestURL: {GeneratePostURLForMethod("GetRideState")}, Request: {request.ToDebugString()}");
                GetCustomerRideStateResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    apiResponse = await httpCommunicator.Post<GetCustomerRideStateRequest, GetCustomerRideStateResponse>(
                        request,
                        GeneratePostURLForMethod("GetRideState"));
                }

                // No error-handling mode is passed to Post above, so only HandleApiAnswer and the
                // catch block decide Success here.
                HandleApiAnswer(apiResponse, result);
                // IsInRide and RidesMinimal are both left unset when Success is false.
                if (result.Success)
                {                    
                    // Both fields are copied before the consistency check below, so the result
                    // reflects the server answer even when the two disagree.
                    result.IsInRide = apiResponse.IsInRide;
                    // RidesMinimal is assigned from the answer as is, so a null list on the answer
                    // stays null on the result.
                    result.RidesMinimal = apiResponse.RidesMinimal;
                    // IsInRide set to true while the ride list is null or empty is only logged as
                    // an error. The call still counts as successful, and callers receive IsInRide
                    // true together with that null or empty list.
                    if (apiResponse.IsInRide)
                    {
                        // The null test runs before Count, so a null list is caught by the first
                        // operand and Count is never read on it.
                        if (apiResponse.RidesMinimal == null || apiResponse.RidesMinimal.Count == 0)
                        {
                            // The logged error is a fixed sentence with no ride id or response
                            // data, so the finishing log entry is needed to see the answer that
                            // triggered it.
                            MobileLogger.Instance.LogError("A szerver válasza szerint a kliens fuvarban van, de a szerver nem adott vissza fuvarokat.");
                        }
                    }                                        
                }
            }
            catch (Exception ex)
            {
                // Exceptions during the Post call or the copy steps all report
                // ErrorMessageOnGetRideInfo.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageOnGetRideInfo"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(GetRideInfos)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Fetches predefined rating texts for a given driver rating and car rating. Either rating
        /// may be null and is forwarded unchanged.
        /// </summary>
        public async Task<GetRatingOptionTextAPIResponse> GetRatingOptionTexts(int? driverRating, int? carRating)
        {
            // The entry log carries no parameters. The ratings appear only in the request
            // serialized by the next log entry.
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(GetRatingOptionTexts)} call.");

            GetRatingOptionTextAPIResponse result = new GetRatingOptionTextAPIResponse();
            try
            {
                var request = CreateApiRequest<GetRatingOptionTextRequest>(() => new GetRatingOptionTextRequest()
                {
                    DriverRating = driverRating,
                    CarRating = carRating
                });

                // GetRatingOptionText is the endpoint, and it differs from the plural method name.
                MobileLogger.Instance.LogCommunication($"{nameof(GetRatingOptionTexts)} API call execution started. RequestURL: {GeneratePostURLForMethod("GetRatingOptionText")}, Request: {request.ToDebugString()}");
                GetRatingOptionTextResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    apiResponse = await httpCommunicator.Post<GetRatingOptionTextRequest, GetRatingOptionTextResponse>(
                        request,
                        GeneratePostURLForMethod("GetRatingOptionText"));
                }

                // No error-handling mode is passed above, so HandleApiAnswer alone sets Success on
                // a normal return.
                HandleApiAnswer(apiResponse, result);
                if (result.Success)
                {
                    // DefaultTexts is copied as is. A caller that shows them must handle a null
                    // list from a successful answer.
                    result.DefaultTexts = apiResponse.DefaultTexts;
                }
            }
            catch (Exception ex)
            {
                // Failures use ErrorMessageOnGetDefaultRatingTexts.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageOnGetDefaultRatingTexts"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(GetRatingOptionTexts)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Posts a rating for one ride to RatingAfterRide and returns only the base result type.
        /// driverRating and carRating may be null, so either one can be omitted.
        /// </summary>
        public async Task<Common.Entities.ApiResponses.ApiResponseBase> SendRating(long rideId, int? driverRating, int? carRating, IEnumerable<long> selectedPredefinedTextIds, string commentary)
        {
            // Passing selectedPredefinedTextIds into the log string writes the collection's type
            // name, not the ids themselves.
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(SendRating)} call. {nameof(rideId)}:{rideId}, {nameof(driverRating)}:{driverRating}, {nameof(carRating)}:{carRating}, {nameof(selectedPredefinedTextIds)}:{selectedPredefinedTextIds}, {nameof(commentary)}:{commentary}");

            Common.Entities.ApiResponses.ApiResponseBase result = new Common.Entities.ApiResponses.ApiResponseBase();
            try
            {
                // new List<long>(selectedPredefinedTextIds) copies the ids into a fresh list when
                // the factory runs. Later changes to the caller's collection do not reach the
                // request, and a lazy sequence is enumerated only once. A null argument stays
                // null.
                var request = CreateApiRequest<RatingAfterRideRequest>(() => new RatingAfterRideRequest()
                {
                    DriverRating = driverRating,
                    CarRating = carRating,
                    RideId = rideId,
                    SelectedRatingOptionTextIDs = selectedPredefinedTextIds != null ? new List<long>(selectedPredefinedTextIds) : null,
                    TextRating = commentary,
                });

                // This is where the selected ids show up as values, because the request holds them
                // as a List.
                MobileLogger.Instance.LogCommunication($"{nameof(SendRating)} API call execution started. RequestURL: {GeneratePostURLForMethod("RatingAfterRide")}, Request: {request.ToDebugString()}");
                RatingAfterRideResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    apiResponse = await httpCommunicator.Post<RatingAfterRideRequest, RatingAfterRideResponse>(
                        request,
                        GeneratePostURLForMethod("RatingAfterRide"));
                }

                // The RatingAfterRideResponse is passed to HandleApiAnswer, and no other field of
                // it is read.
                HandleApiAnswer(apiResponse, result);
            }
            catch (Exception ex)
            {
                // Failures report ErrorMessageOnSendRating.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageOnSendRating"));
            }

            // The finishing entry logs only the base result fields, since ApiResponseBase is the
            // result type.
            MobileLogger.Instance.LogCommunication($"{nameof(SendRating)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Tells the server, through AcceptRideDelay, that the customer accepts the announced delay
        /// on a ride. RefuseRideDelay below has the same shape and differs only in request type and
        /// endpoint.
        /// </summary>
        public async Task<Common.Entities.ApiResponses.ApiResponseBase> AcceptRideDelay(long rideId)
        {
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(AcceptRideDelay)} call. {nameof(rideId)}:{rideId}");

            Common.Entities.ApiResponses.ApiResponseBase result = new Common.Entities.ApiResponses.ApiResponseBase();
            try
            {
                // Only the ride id is sent.
                var request = CreateApiRequest<AcceptRideDelayRequest>(() => new AcceptRideDelayRequest()
                {
                    RideId = rideId
                });

                MobileLogger.Instance.LogCommunication($"{nameof(AcceptRideDelay)} API call execution started. RequestURL: {GeneratePostURLForMethod("AcceptRideDelay")}, Request: {request.ToDebugString()}");
                AcceptRideDelayResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    // No error-handling mode is passed, so the communicator's default mode
                    // applies.
                    apiResponse = await httpCommunicator.Post<AcceptRideDelayRequest, AcceptRideDelayResponse>(
                        request,
                        GeneratePostURLForMethod("AcceptRideDelay"));
                }

                HandleApiAnswer(apiResponse, result);
            }
            catch (Exception ex)
            {
                // AcceptRideDelay and RefuseRideDelay share the ErrorMessageOnHandlingDelay key,
                // so their failures show identical text.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageOnHandlingDelay"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(AcceptRideDelay)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// The counterpart of AcceptRideDelay, posting to RefuseRideDelay. Callers must pick one of
        /// the two. Nothing here prevents both from being sent for the same ride.
        /// </summary>
        public async Task<Common.Entities.ApiResponses.ApiResponseBase> RefuseRideDelay(long rideId)
        {
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(RefuseRideDelay)} call. {nameof(rideId)}:{rideId}");

            Common.Entities.ApiResponses.ApiResponseBase result = new Common.Entities.ApiResponses.ApiResponseBase();
            try
            {
                // As with accepting, only the ride id is sent.
                var request = CreateApiRequest<RefuseRideDelayRequest>(() => new RefuseRideDelayRequest()
                {
                    RideId = rideId
                });

                MobileLogger.Instance.LogCommunication($"{nameof(RefuseRideDelay)} API call execution started. RequestURL: {GeneratePostURLForMethod("RefuseRideDelay")}, Request: {request.ToDebugString()}");
                RefuseRideDelayResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    // RefuseRideDelay is both the request type prefix and the endpoint name.
                    apiResponse = await httpCommunicator.Post<RefuseRideDelayRequest, RefuseRideDelayResponse>(
                        request,
                        GeneratePostURLForMethod("RefuseRideDelay"));
                }

                HandleApiAnswer(apiResponse, result);
            }
            catch (Exception ex)
            {
                // The shared key means a caller cannot tell from the text alone whether an accept
                // or a refuse failed.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageOnHandlingDelay"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(RefuseRideDelay)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Communicate the state: customer is late for driver
        /// </summary>
        public async Task<Common.Entities.ApiResponses.ApiResponseBase> CustomerLate(long rideId)
        {
            // The ride id is logged on entry, as in the delay methods.
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(CustomerLate)} call. {nameof(rideId)}:{rideId}");

            Common.Entities.ApiResponses.ApiResponseBase result = new Common.Entities.ApiResponses.ApiResponseBase();
            try
            {
                // The request holds only the ride id. The customer-late state needs no other value
                // from the client.
                var request = CreateApiRequest<CustomerLateRequest>(() => new CustomerLateRequest()
                {
                    RideId = rideId
                });

                MobileLogger.Instance.LogCommunication($"{nameof(CustomerLate)} API call execution started. RequestURL: {GeneratePostURLForMethod("CustomerLate")}, Request: {request.ToDebugString()}");
                CustomerLateResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    // CustomerLate is sent with the default error-handling mode.
                    apiResponse = await httpCommunicator.Post<CustomerLateRequest, CustomerLateResponse>(
                        request,
                        GeneratePostURLForMethod("CustomerLate"));
                }

                HandleApiAnswer(apiResponse, result);
            }
            catch (Exception ex)
            {
                // The key here starts with ErrorOn rather than ErrorMessageOn, unlike most keys in
                // the ride flow.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorOnCustomerLate"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(CustomerLate)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Reads one page of the customer's past rides. pageIndex and pageSize are forwarded
        /// without range checks, so zero or negative values go to the server as given.
        /// </summary>
        public async Task<GetRecentRidesAPIResponse> GetRecentRides(int pageIndex, int pageSize)
        {
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(GetRecentRides)} call.");

            GetRecentRidesAPIResponse result = new GetRecentRidesAPIResponse();
            try
            {
                // Only the two paging values are set on the request.
                var request = CreateApiRequest<GetRecentRidesRequest>(() => new GetRecentRidesRequest()
                {
                    PageIndex = pageIndex,
                    PageSize = pageSize
                });

                MobileLogger.Instance.LogCommunication($"{nameof(GetRecentRides)} API call execution started. RequestURL: {GeneratePostURLForMethod("GetRecentRides")}, Request: {request.ToDebugString()}");
                GetRecentRidesResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    // The default error-handling mode is used for history paging.
                    apiResponse = await httpCommunicator.Post<GetRecentRidesRequest, GetRecentRidesResponse>(
                        request,
                        GeneratePostURLForMethod("GetRecentRides"));
                }

                HandleApiAnswer(apiResponse, result);
                if (result.Success)
                {
                    // Rides and HasMoreItems are copied only on success. The caller is expected to
                    // advance pageIndex while HasMoreItems is true.
                    result.Rides = apiResponse.Rides;
                    // HasMoreItems comes from the same answer as Rides, so the page and the
                    // more-pages flag always match.
                    result.HasMoreItems = apiResponse.HasMoreItems;
                }
            }
            catch (Exception ex)
            {
                // The key is prefixed with the service name,
                // CustomerOrderAPIServiceErrorOnGetRecentRides, unlike the ride flow keys.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("CustomerOrderAPIServiceErrorOnGetRecentRides"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(GetRecentRides)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }
        /// <summary>
        /// Loads full details of a past ride, identified by its serial number string rather than a
        /// numeric id. The answer includes the travel path, which is why the finishing log leaves
        /// the result out.
        /// </summary>
        public async Task<GetRecentRideDetailsAPIResponse> GetRecentRideDetails(string rideSerialNumber)
        {
            // The serial number is not logged on entry. It appears in the request log that
            // follows.
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(GetRecentRideDetails)} call.");

            GetRecentRideDetailsAPIResponse result = new GetRecentRideDetailsAPIResponse();
            try
            {
                // rideSerialNumber is forwarded as is, and a null or empty value is not rejected
                // here.
                var request = CreateApiRequest<GetRecentRideDetailsRequest>(() => new GetRecentRideDetailsRequest()
                {
                    RideSerialNumber = rideSerialNumber
                });

                MobileLogger.Instance.LogCommunication($"{nameof(GetRecentRideDetails)} API call execution started. RequestURL: {GeneratePostURLForMethod("GetRecentRideDetails")}, Request: {request.ToDebugString()}");
                GetRecentRideDetailsResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    // Default error-handling mode, as for GetRecentRides.
                    apiResponse = await httpCommunicator.Post<GetRecentRideDetailsRequest, GetRecentRideDetailsResponse>(
                        request,
                        GeneratePostURLForMethod("GetRecentRideDetails"));
                }

                HandleApiAnswer(apiResponse, result);
                if (result.Success)
                {
                    // RideId on the result comes from the answer, since the request identified the
                    // ride only by serial number.
                    result.RideId = apiResponse.RideId;
                    result.AcceptTimeUtc = apiResponse.AcceptTimeUtc;
                    result.AddressFrom = apiResponse.AddressFrom;
                    result.AddressTo = apiResponse.AddressTo;
                    // ArriveToDestinationTimeUtc keeps its Utc suffix while ArriveToPickupTime
                    // does not. The values are copied without conversion, so each keeps whatever
                    // time basis the server used.
                    result.ArriveToDestinationTimeUtc = apiResponse.ArriveToDestinationTimeUtc;
                    result.ArriveToPickupTime = apiResponse.ArriveToPickupTime;
                    result.Currency = apiResponse.Currency;
                    result.Driver = apiResponse.Driver;
                    // Fare and Currency are copied separately, so displaying the amount needs both
                    // fields.
                    result.Fare = apiResponse.Fare;
                    result.PaymentType = apiResponse.PaymentType;
                    result.RideRating = apiResponse.RideRating;
                    result.RideSerialNumber = apiResponse.RideSerialNumber;
                    result.TravelPath = apiResponse.TravelPath;
                    // Voucher, fee-sharing flag and billing information are copied as delivered.
                    // Null values from a successful answer pass through to the caller.
                    result.Voucher = apiResponse.Voucher;
                    result.IsRideFeeShared = apiResponse.IsRideFeeShared;
                    result.BillingInformation = apiResponse.BillingInformation;
                    // The server field OpenLostLuggageId is exposed on the result as
                    // OpenedLostLuggageCaseId.
                    result.OpenedLostLuggageCaseId = apiResponse.OpenLostLuggageId;
                    // HasExternalInvoice is copied next to BillingInformation, and both come from
                    // the same answer.
                    result.HasExternalInvoice = apiResponse.HasExternalInvoice;
                    result.TravelDistanceInKm = apiResponse.TravelDistanceInKm;
                    // Distance and time are copied in the units their names give, kilometres and
                    // minutes, without conversion.
                    result.TravelTimeInMinute = apiResponse.TravelTimeInMinute;
                }
            }
            catch (Exception ex)
            {
                // Failures use the service-prefixed key
                // CustomerOrderAPIServiceErrorOnGetRecentRideDetails.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("CustomerOrderAPIServiceErrorOnGetRecentRideDetails"));
            }

            // The result is not serialized into this log entry because TravelPath can be very
            // long.
            MobileLogger.Instance.LogCommunication($"{nameof(GetRecentRideDetails)} API call execution finished. Result: <Result tostring is removed by deisgn time, cause the travelpath is too long>");
            // The full result is returned, including TravelPath, even though the log entry above
            // left it out.
            return result;
        }

        /// <summary>
        /// Reads details of one pending fee-sharing entry by rideFeeSharingId from
        /// GetPendingSharedRideDetails. The result carries a single RideFeeSharingInfo.
        /// </summary>
        public async Task<GetPendingSharedRideDetailsAPIResponse> GetPendingSharedRideDetails(long rideFeeSharingId)
        {
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(GetPendingSharedRideDetails)} call.");

            GetPendingSharedRideDetailsAPIResponse result = new GetPendingSharedRideDetailsAPIResponse();
            try
            {
                // The trailing comma in the initializer is allowed, and the request holds only the
                // sharing id.
                var request = CreateApiRequest<GetRideFeeSharingDetailsRequest>(() => new GetRideFeeSharingDetailsRequest()
                {
                    RideFeeSharingId = rideFeeSharingId,
                });

                MobileLogger.Instance.LogCommunication($"{nameof(GetPendingSharedRideDetails)} API call execution started. RequestURL: {GeneratePostURLForMethod("GetPendingSharedRideDetails")}, Request: {request.ToDebugString()}");
                GetRideFeeSharingDetailsResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    // Default error-handling mode is used here.
                    apiResponse = await httpCommunicator.Post<GetRideFeeSharingDetailsRequest, GetRideFeeSharingDetailsResponse>(
                        request,
                        GeneratePostURLForMethod("GetPendingSharedRideDetails"));
                }

                HandleApiAnswer(apiResponse, result);
                if (result.Success)
                {
                    // RideFeeSharingInfo is copied as returned, and a null value from a successful
                    // answer stays null.
                    result.RideFeeSharingInfo = apiResponse.RideFeeSharingInfo;
                }
            }
            catch (Exception ex)
            {
                // Both pending-sharing reads share the ErrorOnCheckSharedPayments key.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorOnCheckSharedPayments"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(GetPendingSharedRideDetails)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Lists all pending fee-sharing entries from the GetPendingSharedRide endpoint, whose name
        /// is singular although a list comes back.
        /// </summary>
        public async Task<GetPendingSharedRidesAPIResponse> GetPendingSharedRides()
        {
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(GetPendingSharedRides)} call.");

            GetPendingSharedRidesAPIResponse result = new GetPendingSharedRidesAPIResponse();
            try
            {
                // The request carries no fields beyond what CreateApiRequest adds.
                var request = CreateApiRequest<GetRideFeeSharingRequest>(() => new GetRideFeeSharingRequest());

                MobileLogger.Instance.LogCommunication($"{nameof(GetPendingSharedRides)} API call execution started. RequestURL: {GeneratePostURLForMethod("GetPendingSharedRide")}, Request: {request.ToDebugString()}");
                GetRideFeeSharingResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    // The endpoint name here lacks the trailing s of the method name.
                    apiResponse = await httpCommunicator.Post<GetRideFeeSharingRequest, GetRideFeeSharingResponse>(
                        request,
                        GeneratePostURLForMethod("GetPendingSharedRide"));
                }

                HandleApiAnswer(apiResponse, result);
                if (result.Success)
                {
                    // RideFeeSharings is copied only on success, as in the other list reads.
                    result.RideFeeSharings = apiResponse.RideFeeSharings;
                }
            }
            catch (Exception ex)
            {
                // Same key as GetPendingSharedRideDetails, so both reads fail with the same
                // user-facing text.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorOnCheckSharedPayments"));
            }

            // This finishing log entry is labelled with GetPendingSharedRideDetails, so search
            // under that name to find it.
            MobileLogger.Instance.LogCommunication($"{nameof(GetPendingSharedRideDetails)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Accepts a fee-sharing invitation. The parameter rideShareId is sent as RideFeeSharingId,
        /// and only the base result comes back.
        /// </summary>
        public async Task<Common.Entities.ApiResponses.ApiResponseBase> AcceptRideFeeSharing(long rideShareId)
        {
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(AcceptRideFeeSharing)} call.");

            Common.Entities.ApiResponses.ApiResponseBase result = new Common.Entities.ApiResponses.ApiResponseBase();
            try
            {
                // The explicit type on this local matches what CreateApiRequest returns for the
                // given type argument.
                AcceptRideFeeSharingRequest request = CreateApiRequest<AcceptRideFeeSharingRequest>(() => new AcceptRideFeeSharingRequest()
                {
                    RideFeeSharingId = rideShareId,
                });

                MobileLogger.Instance.LogCommunication($"{nameof(AcceptRideFeeSharing)} API call execution started. RequestURL: {GeneratePostURLForMethod("AcceptRideFeeSharing")}, Request: {request.ToDebugString()}");
                AcceptRideFeeSharingResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    // Default error-handling mode applies.
                    apiResponse = await httpCommunicator.Post<AcceptRideFeeSharingRequest, AcceptRideFeeSharingResponse>(
                        request,
                        GeneratePostURLForMethod("AcceptRideFeeSharing"));
                }

                HandleApiAnswer(apiResponse, result);
            }
            catch (Exception ex)
            {
                // Failures report ErrorOnAcceptRideShareInvitation.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorOnAcceptRideShareInvitation"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(AcceptRideFeeSharing)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// The decline counterpart of AcceptRideFeeSharing. It posts the same id under
        /// DeclineRideFeeSharing and returns only the base result.
        /// </summary>
        public async Task<Common.Entities.ApiResponses.ApiResponseBase> DeclineRideFeeSharing(long rideShareId)
        {
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(DeclineRideFeeSharing)} call.");

            Common.Entities.ApiResponses.ApiResponseBase result = new Common.Entities.ApiResponses.ApiResponseBase();
            try
            {
                // rideShareId is sent as RideFeeSharingId, as in the accept call.
                DeclineRideFeeSharingRequest request = CreateApiRequest<DeclineRideFeeSharingRequest>(() => new DeclineRideFeeSharingRequest()
                {
                    RideFeeSharingId = rideShareId,
                });

                MobileLogger.Instance.LogCommunication($"{nameof(DeclineRideFeeSharing)} API call execution started. RequestURL: {GeneratePostURLForMethod("DeclineRideFeeSharing")}, Request: {request.ToDebugString()}");
                DeclineRideFeeSharingResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    // Default error-handling mode, as for the accept call.
                    apiResponse = await httpCommunicator.Post<DeclineRideFeeSharingRequest, DeclineRideFeeSharingResponse>(
                        request,
                        GeneratePostURLForMethod("DeclineRideFeeSharing"));
                }

                HandleApiAnswer(apiResponse, result);
            }
            catch (Exception ex)
            {
                // Failures report ErrorOnDeclineRideShareInvitation, a separate key from the
                // accept case.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorOnDeclineRideShareInvitation"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(DeclineRideFeeSharing)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Fetches place suggestions for typed text, optionally biased by the user's current
        /// coordinates. The sessionToken parameter also appears on GetPlaceDetails, and both
        /// methods forward it unchanged.
        /// </summary>
        public async Task<GetAutoCompletePlacesAPIResponse> GetAutoCompletePlaces(string searchText, double? currentUserLocationLatitude, double? currentUserLocationLongitude, string sessionToken)
        {
            // The search text is not part of the entry log. It appears in the request log below.
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(GetAutoCompletePlaces)} call.");

            GetAutoCompletePlacesAPIResponse result = new GetAutoCompletePlacesAPIResponse();
            try
            {
                // Latitude and longitude are sent as LocationLat and LocationLng, and either may
                // be null.
                GetAutoCompletePlacesRequest request = CreateApiRequest<GetAutoCompletePlacesRequest>(() => new GetAutoCompletePlacesRequest()
                {
                    LocationLat = currentUserLocationLatitude,
                    LocationLng = currentUserLocationLongitude,
                    Text = searchText,
                    SessionToken = sessionToken
                });

                MobileLogger.Instance.LogCommunication($"{nameof(GetAutoCompletePlaces)} API call execution started. RequestURL: {GeneratePostURLForMethod("GetAutoCompletePlaces")}, Request: {request.ToDebugString()}");
                GetAutoCompletePlacesResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    // Autocomplete failures are thrown and handled in the catch block, which
                    // reports the autocomplete list error.
                    apiResponse = await httpCommunicator.Post<GetAutoCompletePlacesRequest, GetAutoCompletePlacesResponse>(
                        request,
                        GeneratePostURLForMethod("GetAutoCompletePlaces"),
                        Common.Entities.ApiResponses.ApiErrorHandlingMode.ThrowOnUnsuccessfulResponse);
                }

                HandleApiAnswer(apiResponse, result);
                if (result.Success)
                {
                    // Results is the only field copied from the autocomplete answer.
                    result.Results = apiResponse.Results;
                }
            }
            catch (Exception ex)
            {
                // Failures report ErrorOnAutoCompleteList.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorOnAutoCompleteList"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(GetAutoCompletePlaces)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Resolves one autocomplete suggestion, given by placeID, to an address. The sessionToken
        /// is forwarded as received.
        /// </summary>
        public async Task<GetPlaceDetailsAPIResponse> GetPlaceDetails(string placeID, string sessionToken)
        {
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(GetPlaceDetails)} call.");

            GetPlaceDetailsAPIResponse result = new GetPlaceDetailsAPIResponse();
            try
            {
                // The request carries only the place id and the session token.
                GetPlaceDetailsRequest request = CreateApiRequest<GetPlaceDetailsRequest>(() => new GetPlaceDetailsRequest()
                {
                    PlaceID = placeID,
                    SessionToken = sessionToken,
                });

                MobileLogger.Instance.LogCommunication($"{nameof(GetPlaceDetails)} API call execution started. RequestURL: {GeneratePostURLForMethod("GetPlaceDetails")}, Request: {request.ToDebugString()}");
                GetPlaceDetailsResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    // As with autocomplete, a failed answer ends up in the catch block with the
                    // autocomplete detail error message.
                    apiResponse = await httpCommunicator.Post<GetPlaceDetailsRequest, GetPlaceDetailsResponse>(
                        request,
                        GeneratePostURLForMethod("GetPlaceDetails"),
                        Common.Entities.ApiResponses.ApiErrorHandlingMode.ThrowOnUnsuccessfulResponse);
                }

                HandleApiAnswer(apiResponse, result);
                if (result.Success)
                {
                    // The resolved Address is copied only on success, and a null Address from the
                    // server stays null.
                    result.Address = apiResponse.Address;
                }
            }
            catch (Exception ex)
            {
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorOnAutoCompleteDetail"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(GetPlaceDetails)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Reads every kind of pending item for the customer in one call to GetPendingRides.
        /// </summary>
        public async Task<GetPendingRidesAPIResponse> GetPendingRides()
        {
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(GetPendingRides)} call.");

            GetPendingRidesAPIResponse result = new GetPendingRidesAPIResponse();
            try
            {
                // The request has no fields of its own.
                GetPendingRidesRequest request = CreateApiRequest<GetPendingRidesRequest>(() => new GetPendingRidesRequest());

                MobileLogger.Instance.LogCommunication($"{nameof(GetPendingRides)} API call execution started. RequestURL: {GeneratePostURLForMethod("GetPendingRides")}, Request: {request.ToDebugString()}");
                GetPendingRidesResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    // Default error-handling mode applies.
                    apiResponse = await httpCommunicator.Post<GetPendingRidesRequest, GetPendingRidesResponse>(
                        request,
                        GeneratePostURLForMethod("GetPendingRides"));
                }

                HandleApiAnswer(apiResponse, result);
                if (result.Success)
                {
                    // All six pending-item lists are copied together on success. On failure none
                    // of them is set.
                    result.UnpaidRides = apiResponse.UnpaidRides;
                    // RideShareInvitations and AwaitedRideShares are separate lists, and each is
                    // copied on its own.
                    result.RideShareInvitations = apiResponse.RideShareInvitations;
                    result.DriverFareModifications = apiResponse.DriverFareModifications;
                    // DriverFareModifications and DeletedRideFareModifications are kept apart on
                    // the result, as they arrive from the server.
                    result.DeletedRideFareModifications = apiResponse.DeletedRideFareModifications;
                    result.AwaitedRideShares = apiResponse.AwaitedRideShares;
                    // AwaitedFareModifications is the last of the six lists. Adding a seventh list
                    // means adding its copy inside this same branch.
                    result.AwaitedFareModifications = apiResponse.AwaitedFareModifications;
                }
            }
            catch (Exception ex)
            {
                // Failures report ErrorMessageOnGetPendingRides, a key that GetPendingPayment
                // reuses.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageOnGetPendingRides"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(GetPendingRides)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Answers a pending payment identified by rideFinancialTransactionId. Acceptance and
        /// refusal use the same endpoint and differ only in IsAccepted.
        /// </summary>
        public async Task<AnswerPendingPaymentAPIResponse> AnswerPendingPayment(long rideFinancialTransactionId, bool isAccepted)
        {
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(AnswerPendingPayment)} call.");

            AnswerPendingPaymentAPIResponse result = new AnswerPendingPaymentAPIResponse();
            try
            {
                // isAccepted is forwarded as is. Both true and false produce the same request
                // shape.
                AnswerPendingPaymentRequest request = CreateApiRequest<AnswerPendingPaymentRequest>(() => new AnswerPendingPaymentRequest()
                {
                    RideFinancialTransactionId = rideFinancialTransactionId,
                    IsAccepted = isAccepted,
                });

                MobileLogger.Instance.LogCommunication($"{nameof(AnswerPendingPayment)} API call execution started. RequestURL: {GeneratePostURLForMethod("AnswerPendingPayment")}, Request: {request.ToDebugString()}");
                AnswerPendingPaymentResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    // Default error-handling mode, so a refusal from the server is expected to
                    // come back through HandleApiAnswer.
                    apiResponse = await httpCommunicator.Post<AnswerPendingPaymentRequest, AnswerPendingPaymentResponse>(
                        request,
                        GeneratePostURLForMethod("AnswerPendingPayment"));
                }

                HandleApiAnswer(apiResponse, result);

                // The SimplePay error flag is set only when the call failed. On success it keeps
                // its default value. A null apiResponse gives false.
                if (!result.Success)
                {
                    // IsSPError on the answer is exposed as IsSimplePayError on the result.
                    result.IsSimplePayError = apiResponse?.IsSPError ?? false;
                }
            }
            catch (Exception ex)
            {
                // Failures report ErrorMessageOnAnswerPendingPayment, a key that the two complaint
                // methods also use.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageOnAnswerPendingPayment"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(AnswerPendingPayment)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Starts a payment transaction for a pending ride payment, identified by
        /// rideFinancialTransactionId.
        /// </summary>
        public async Task<InitiatePendingPaymentTransactionAPIReponse> InitiatePendingPaymentTransaction(long rideFinancialTransactionId)
        {
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(InitiatePendingPaymentTransaction)} call.");

            InitiatePendingPaymentTransactionAPIReponse result = new InitiatePendingPaymentTransactionAPIReponse();
            try
            {
                // Only the transaction id is sent.
                InitiatePendingPaymentTransactionRequest request = CreateApiRequest<InitiatePendingPaymentTransactionRequest>(() => new InitiatePendingPaymentTransactionRequest()
                {
                    RideFinancialTransactionId = rideFinancialTransactionId,
                });

                MobileLogger.Instance.LogCommunication($"{nameof(InitiatePendingPaymentTransaction)} API call execution started. RequestURL: {GeneratePostURLForMethod("InitiatePendingPaymentTransaction")}, Request: {request.ToDebugString()}");
                InitiatePendingPaymentTransactionResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    // Default error-handling mode applies.
                    apiResponse = await httpCommunicator.Post<InitiatePendingPaymentTransactionRequest, InitiatePendingPaymentTransactionResponse>(
                        request,
                        GeneratePostURLForMethod("InitiatePendingPaymentTransaction"));
                }

                HandleApiAnswer(apiResponse, result);

                // As in AnswerPendingPayment, the SimplePay error flag is read only on failure and
                // defaults to false when no answer arrived.
                if (!result.Success)
                {
                    // The IsSPError to IsSimplePayError rename is the same as in
                    // AnswerPendingPayment.
                    result.IsSimplePayError = apiResponse?.IsSPError ?? false;
                }
            }
            catch (Exception ex)
            {
                // Failures report ErrorMessageOnInitiatePendingPaymentTransaction.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageOnInitiatePendingPaymentTransaction"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(InitiatePendingPaymentTransaction)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Reads the customer's current pending payment from GetPendingPayment with an empty
        /// request.
        /// </summary>
        public async Task<GetPendingPaymentAPIResponse> GetPendingPayment()
        {
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(GetPendingPayment)} call.");

            GetPendingPaymentAPIResponse result = new GetPendingPaymentAPIResponse();
            try
            {
                // No fields are set on the request.
                GetPendingPaymentRequest request = CreateApiRequest<GetPendingPaymentRequest>(() => new GetPendingPaymentRequest());

                MobileLogger.Instance.LogCommunication($"{nameof(GetPendingPayment)} API call execution started. RequestURL: {GeneratePostURLForMethod("GetPendingPayment")}, Request: {request.ToDebugString()}");
                GetPendingPaymentResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    apiResponse = await httpCommunicator.Post<GetPendingPaymentRequest, GetPendingPaymentResponse>(
                        request,
                        GeneratePostURLForMethod("GetPendingPayment"));
                }

                HandleApiAnswer(apiResponse, result);
                if (result.Success)
                {
                    // PendingPayment is copied as returned, and a successful answer with no
                    // pending payment gives null.
                    result.PendingPayment = apiResponse.PendingPayment;
                }
            }
            catch (Exception ex)
            {
                // Failures here are reported with the pending-rides error message.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageOnGetPendingRides"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(GetPendingPayment)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Asks for a new fare on a past ride. This is done by filing a payment complaint to
        /// ComplainRidePayment with cause CustomerFareModification and newFare as Fare. Only the
        /// base fields of the returned ComplainRidePaymentAPIResponse are filled here.
        /// </summary>
        public async Task<ComplainRidePaymentAPIResponse> ModifyFare(string rideSerialNumber, double newFare)
        {
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(ModifyFare)} call.");

            ComplainRidePaymentAPIResponse result = new ComplainRidePaymentAPIResponse();
            try
            {
                // The complaint cause is fixed in code, so this method can only file
                // fare-modification complaints.
                var request = CreateApiRequest<ComplainRidePaymentRequest>(() => new ComplainRidePaymentRequest()
                {
                    RideSerialNumber = rideSerialNumber,
                    Fare = newFare,
                    ComplaintCause = RideComplaintCause.CustomerFareModification,
                });

                // The log entry is named after the request type, ComplainRidePaymentRequest, not
                // after ModifyFare, so search the logs for that name.
                MobileLogger.Instance.LogCommunication($"{nameof(ComplainRidePaymentRequest)} API call execution started. RequestURL: {GeneratePostURLForMethod("ComplainRidePayment")}, Request: {request.ToDebugString()}");
                ComplainRidePaymentResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    // Default error-handling mode applies.
                    apiResponse = await httpCommunicator.Post<ComplainRidePaymentRequest, ComplainRidePaymentResponse>(
                        request,
                        GeneratePostURLForMethod("ComplainRidePayment"));
                }

                // No payload field of the complaint answer is read.
                HandleApiAnswer(apiResponse, result);
            }
            catch (Exception ex)
            {
                // Failures report ErrorMessageOnComplainRidePayment.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageOnComplainRidePayment"));
            }

            // As with the start entry, this finishing entry is labelled
            // ComplainRidePaymentRequest.
            MobileLogger.Instance.LogCommunication($"{nameof(ComplainRidePaymentRequest)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Invites others to share a ride's fee. sharingData is placed on the request by reference,
        /// so the request holds the caller's list instance rather than a copy.
        /// </summary>
        public async Task<StartRideFeeSharingAPIResponse> StartRideFeeSharing(long rideId, List<RideFeeSharingData> sharingData)
        {
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(StartRideFeeSharing)} call.");

            StartRideFeeSharingAPIResponse result = new StartRideFeeSharingAPIResponse();
            try
            {
                // The ride id and the sharing list are the only request fields. An empty or null
                // list is not rejected here.
                var request = CreateApiRequest<StartRideFeeSharingRequest>(() => new StartRideFeeSharingRequest()
                {
                    RideId = rideId,
                    RideFeeSharingData = sharingData,
                });

                MobileLogger.Instance.LogCommunication($"{nameof(StartRideFeeSharing)} API call execution started. RequestURL: {GeneratePostURLForMethod("StartRideFeeSharing")}, Request: {request.ToDebugString()}");
                StartRideFeeSharingResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    // Default error-handling mode applies.
                    apiResponse = await httpCommunicator.Post<StartRideFeeSharingRequest, StartRideFeeSharingResponse>(
                        request,
                        GeneratePostURLForMethod("StartRideFeeSharing"));
                }

                // No field of StartRideFeeSharingResponse is copied, so only the base fields of
                // the result are set.
                HandleApiAnswer(apiResponse, result);
            }
            catch (Exception ex)
            {
                // Failures report ErrorMessageOnStartRideFeeSharing.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageOnStartRideFeeSharing"));
            }
            // The finishing log entry is written after the catch block, so it records failed
            // results as well as successful ones.
            MobileLogger.Instance.LogCommunication($"{nameof(StartRideFeeSharing)} API call execution finished. Result: {result.ToDebugString()}");

            return result;
        }

        /// <summary>
        /// Accepts a ride complaint identified by serial number. RefuseRideComplaint below has the
        /// same shape and differs only in request type and endpoint.
        /// </summary>
        public async Task<Common.Entities.ApiResponses.ApiResponseBase> AcceptRideComplaint(string rideSerialNumber)
        {
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(AcceptRideComplaint)} call.");

            var result = new Common.Entities.ApiResponses.ApiResponseBase();
            try
            {
                // Only the serial number is sent.
                var request = CreateApiRequest<AcceptRideComplaintRequest>(() => new AcceptRideComplaintRequest()
                {
                    RideSerialNumber = rideSerialNumber,
                });

                MobileLogger.Instance.LogCommunication($"{nameof(AcceptRideComplaint)} API call execution started. RequestURL: {GeneratePostURLForMethod("AcceptRideComplaint")}, Request: {request.ToDebugString()}");
                AcceptRideComplaintResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    // Default error-handling mode applies.
                    apiResponse = await httpCommunicator.Post<AcceptRideComplaintRequest, AcceptRideComplaintResponse>(
                        request,
                        GeneratePostURLForMethod("AcceptRideComplaint"));
                }

                HandleApiAnswer(apiResponse, result);
            }
            catch (Exception ex)
            {
                // Both complaint answers report failures with the pending-payment error message.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageOnAnswerPendingPayment"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(AcceptRideComplaint)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// The refuse counterpart of AcceptRideComplaint, posting to RefuseRideComplaint.
        /// </summary>
        public async Task<Common.Entities.ApiResponses.ApiResponseBase> RefuseRideComplaint(string rideSerialNumber)
        {
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(RefuseRideComplaint)} call.");

            Common.Entities.ApiResponses.ApiResponseBase result = new Common.Entities.ApiResponses.ApiResponseBase();
            try
            {
                // As with accepting, only the serial number is sent.
                var request = CreateApiRequest<RefuseRideComplaintRequest>(() => new RefuseRideComplaintRequest()
                {
                    RideSerialNumber = rideSerialNumber,
                });

                MobileLogger.Instance.LogCommunication($"{nameof(RefuseRideComplaint)} API call execution started. RequestURL: {GeneratePostURLForMethod("RefuseRideComplaint")}, Request: {request.ToDebugString()}");
                RefuseRideComplaintResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    // Default error-handling mode applies.
                    apiResponse = await httpCommunicator.Post<RefuseRideComplaintRequest, RefuseRideComplaintResponse>(
                        request,
                        GeneratePostURLForMethod("RefuseRideComplaint"));
                }

                HandleApiAnswer(apiResponse, result);
            }
            catch (Exception ex)
            {
                // The shared ErrorMessageOnAnswerPendingPayment key means refusal failures show
                // the same text as accept failures.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageOnAnswerPendingPayment"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(RefuseRideComplaint)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Fetches the driver's image for a ride as ImageData. It logs through LogInfo with the
        /// class and method name instead of LogDebug with TAG, so its entries are filed differently
        /// from the rest of the service.
        /// </summary>
        public async Task<GetDriverImageForRideAPIResponse> GetDriverImageForRide(long rideId)
        {
            MobileLogger.Instance.LogInfo($"{nameof(CustomerOrderAPIService)} at {nameof(GetDriverImageForRide)}: call.");

            GetDriverImageForRideAPIResponse result = new GetDriverImageForRideAPIResponse();
            try
            {
                // ThrowOnUnsuccessfulResponse is used below, so a failed image request ends in the
                // catch block rather than in HandleApiAnswer.
                var request = CreateApiRequest<GetDriverImageForRideRequest>(() => new GetDriverImageForRideRequest() { RideId = rideId });

                // The serialized request holds only the ride id, so this entry stays small even
                // though the answer is large.
                MobileLogger.Instance.LogInfo($"{nameof(CustomerOrderAPIService)} at {nameof(GetDriverImageForRide)}: API call excetution started. RequestURL: {GeneratePostURLForMethod("GetDriverImageForRide")}, Request: {request.ToDebugString()}");
                GetDriverImageForRideResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    // ThrowOnUnsuccessfulResponse is passed here, as in the place and geocoding
                    // calls.
                    apiResponse = await httpCommunicator.Post<GetDriverImageForRideRequest, GetDriverImageForRideResponse>(
                        request,
                        GeneratePostURLForMethod("GetDriverImageForRide"),
                        Common.Entities.ApiResponses.ApiErrorHandlingMode.ThrowOnUnsuccessfulResponse);
                }

                HandleApiAnswer(apiResponse, result);
                if (result.Success)
                {
                    // ImageData is copied only on success and is passed on without decoding.
                    result.ImageData = apiResponse.ImageData;
                }
            }
            catch (Exception ex)
            {
                // Every failure, not only a null answer, reports the ErrorMessageApiAnswerWasNull
                // text.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageApiAnswerWasNull"));
            }

            // Only the Success flag is logged. The result contains the driver's image data, which
            // would make the log entry very large.
            MobileLogger.Instance.LogCommunication($"{nameof(GetDriverImageForRide)} API call execution finished. Result: {nameof(result.Success)}={result.Success}");
            return result;
        }

        /// <summary>
        /// Closes a lost-luggage case. The case id and a LostLuggageCaseStateDTO describing its
        /// final state are sent together.
        /// </summary>
        public async Task<Common.Entities.ApiResponses.ApiResponseBase> CloseLostLuggage(long lostLuggageId, LostLuggageCaseStateDTO lostLuggageCase)
        {
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(CloseLostLuggage)} call.");

            Common.Entities.ApiResponses.ApiResponseBase result = new Common.Entities.ApiResponses.ApiResponseBase();
            try
            {
                // lostLuggageCase is passed through as received, and a null value is not rejected
                // here.
                CloseLostLuggageRequest request = CreateApiRequest<CloseLostLuggageRequest>(() => new CloseLostLuggageRequest()
                {
                    LostLuggageId = lostLuggageId,
                    LostLuggageCase = lostLuggageCase,
                });

                MobileLogger.Instance.LogCommunication($"{nameof(CloseLostLuggage)} API call execution started. RequestURL: {GeneratePostURLForMethod("CloseLostLuggage")}, Request: {request.ToDebugString()}");
                CloseLostLuggageResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    // Default error-handling mode applies.
                    apiResponse = await httpCommunicator.Post<CloseLostLuggageRequest, CloseLostLuggageResponse>(
                        request,
                        GeneratePostURLForMethod("CloseLostLuggage"));
                }

                HandleApiAnswer(apiResponse, result);
            }
            catch (Exception ex)
            {
                // Failures report ErrorOnLostLuggageCaseClose.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorOnLostLuggageCaseClose"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(CloseLostLuggage)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Reads the lost-luggage state from the GetLostLuggage endpoint with an empty request, but
        /// returns only a count.
        /// </summary>
        public async Task<GetLostLuggageCasesAPIResponse> GetLostLuggageCases()
        {
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(GetLostLuggageCases)} call.");

            GetLostLuggageCasesAPIResponse result = new GetLostLuggageCasesAPIResponse();
            try
            {
                // No fields are set on the request.
                GetLostLuggageRequest request = CreateApiRequest<GetLostLuggageRequest>(() => new GetLostLuggageRequest());

                MobileLogger.Instance.LogCommunication($"{nameof(GetLostLuggageCases)} API call execution started. RequestURL: {GeneratePostURLForMethod("GetLostLuggage")}, Request: {request.ToDebugString()}");
                GetLostLuggageResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    apiResponse = await httpCommunicator.Post<GetLostLuggageRequest, GetLostLuggageResponse>(
                        request,
                        GeneratePostURLForMethod("GetLostLuggage"));
                }

                HandleApiAnswer(apiResponse, result);
                if (result.Success)
                {
                    // Only the count of lost-luggage cases is copied, not the cases themselves.
                    result.LostLuggageCount = apiResponse.LostLuggageCount;
                }
            }
            catch (Exception ex)
            {
                // Failures reuse the close-case key ErrorOnLostLuggageCaseClose, so a failed count
                // read shows the close-case error text.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorOnLostLuggageCaseClose"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(GetLostLuggageCases)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Opens a lost-luggage case for a ride through the RecordLostLuggage endpoint. On success
        /// the result carries the new case id.
        /// </summary>
        public async Task<OpenLostLuggageCaseAPIResponse> OpenLostLuggageCase(long rideId)
        {
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(OpenLostLuggageCase)} call. {nameof(rideId)} :{rideId}");

            OpenLostLuggageCaseAPIResponse result = new OpenLostLuggageCaseAPIResponse();
            try
            {
                // Only the ride id is sent.
                RecordLostLuggageRequest request = CreateApiRequest<RecordLostLuggageRequest>(() => new RecordLostLuggageRequest()
                {
                    RideId = rideId,
                });

                MobileLogger.Instance.LogCommunication($"{nameof(OpenLostLuggageCase)} API call execution started. RequestURL: {GeneratePostURLForMethod("RecordLostLuggage")}, Request: {request.ToDebugString()}");
                RecordLostLuggageResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    // Default error-handling mode applies.
                    apiResponse = await httpCommunicator.Post<RecordLostLuggageRequest, RecordLostLuggageResponse>(
                        request,
                        GeneratePostURLForMethod("RecordLostLuggage"));
                }

                HandleApiAnswer(apiResponse, result);
                if (result.Success)
                {
                    // The id of the newly opened case is copied from the server answer only on
                    // success.
                    result.LostLostLuggageId = apiResponse.LostLostLuggageId;
                }
            }
            catch (Exception ex)
            {
                // Failures report ErrorOnOpenLostLuggageCase.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorOnOpenLostLuggageCase"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(OpenLostLuggageCase)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Schedules a ride for a later time. Unlike RequestRide, paymentType and b2bAssetType
        /// already arrive as server DTO types and are sent without mapping. No offer estimate,
        /// distance or timing fields are included.
        /// </summary>
        public async Task<Common.Entities.ApiResponses.ApiResponseBase> CreatePreorder(
            DateTime preorderTimeUtc,
            Address from,
            Address to,
            ServiceData.DTOs.Common.PaymentType paymentType,
            string noteToDriver,
            long? simplePayRegId,
            List<long> abilities,
            long? voucherId,
            long? fromPoiId,
            long? toPoiId,
            string b2bAssetId,
            string b2bCostCenterName,
            ServiceData.DTOs.B2BPayment.CustomerAssetType? b2bAssetType)
        {
            // Addresses and the abilities list are interpolated directly into this log entry, so
            // it shows what their ToString returns rather than their contents.
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(CreatePreorder)} call. {nameof(preorderTimeUtc)} :{preorderTimeUtc}, {nameof(from)} :{from}, {nameof(to)} :{to}, {nameof(paymentType)} :{paymentType}, {nameof(noteToDriver)} :{noteToDriver}, {nameof(simplePayRegId)} :{simplePayRegId}, {nameof(abilities)} :{abilities}, {nameof(voucherId)} :{voucherId},  {nameof(fromPoiId)} :{fromPoiId},  {nameof(toPoiId)} :{toPoiId},  {nameof(b2bAssetId)} :{b2bAssetId},  {nameof(b2bCostCenterName)} :{b2bCostCenterName},  {nameof(b2bAssetType)} :{b2bAssetType}, ");

            // Only the base result type is used, and nothing from the preorder answer is copied.
            Common.Entities.ApiResponses.ApiResponseBase result = new Common.Entities.ApiResponses.ApiResponseBase();
            try
            {
                // PreOrderTime is forwarded as received. The parameter name says it is expected in
                // UTC; nothing here converts it.
                var request = CreateApiRequest<CreatePreOrderRequest>(() => new CreatePreOrderRequest()
                {
                    PreOrderTime = preorderTimeUtc,
                    AddressFrom = from,
                    AddressTo = to,
                    PaymentMethod = paymentType,
                    Comment = noteToDriver,
                    SimplePayRegistrationId = simplePayRegId,
                    VoucherId = voucherId,
                    AbilityId = abilities,
                    FromPOIId = fromPoiId,
                    ToPOIId = toPoiId,
                    AssetId = b2bAssetId,
                    CostCenterName = b2bCostCenterName,
                    AssetType = b2bAssetType,
                });

                // The serialized request in this entry shows the address contents that the entry
                // log above did not.
                MobileLogger.Instance.LogCommunication($"{nameof(CreatePreorder)} API call execution started. RequestURL: {GeneratePostURLForMethod("CreatePreOrder")}, Request: {request.ToDebugString()}");
                CreatePreOrderResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    // Default error-handling mode applies.
                    apiResponse = await httpCommunicator.Post<CreatePreOrderRequest, CreatePreOrderResponse>(
                        request,
                        GeneratePostURLForMethod("CreatePreOrder"));
                }

                HandleApiAnswer(apiResponse, result);

            }
            catch (Exception ex)
            {
                // Failures report ErrorOnCreatePreorder.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorOnCreatePreorder"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(CreatePreorder)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Deletes a preorder. The int dispoId is sent as DispatcherTransactionId, together with a
        /// nullable ride id.
        /// </summary>
        public async Task<Common.Entities.ApiResponses.ApiResponseBase> DeletePreorder(int dispoId, long? rideId)
        {
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(DeletePreorder)} call. {nameof(rideId)} :{rideId}, {nameof(dispoId)} :{dispoId}");

            Common.Entities.ApiResponses.ApiResponseBase result = new Common.Entities.ApiResponses.ApiResponseBase();
            try
            {
                // rideId may be null, and dispoId is always sent as the dispatcher transaction id.
                // Both are forwarded to the server unchanged.
                var request = CreateApiRequest<DeletePreOrderRequest>(() => new DeletePreOrderRequest()
                {
                    RideId = rideId,
                    DispatcherTransactionId = dispoId,
                });

                // Both identifiers appear in the serialized request.
                MobileLogger.Instance.LogCommunication($"{nameof(DeletePreorder)} API call execution started. RequestURL: {GeneratePostURLForMethod("DeletePreOrder")}, Request: {request.ToDebugString()}");
                DeletePreOrderResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    // Default error-handling mode applies.
                    apiResponse = await httpCommunicator.Post<DeletePreOrderRequest, DeletePreOrderResponse>(
                        request,
                        GeneratePostURLForMethod("DeletePreOrder"));
                }

                HandleApiAnswer(apiResponse, result);
            }
            catch (Exception ex)
            {
                // Failures report ErrorOnDeletePreorder.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorOnDeletePreorder"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(DeletePreorder)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Lists preorders for a customer phone number. The paging values are fixed at index 0 and
        /// size 50, so one call asks only for the first page of up to 50 preorders, and no later
        /// page can be requested through this method.
        /// </summary>
        public async Task<ListPreordersAPIResponse> ListPreOrders(string customerPhoneNumber)
        {
            // The phone number is written to the debug log in plain text.
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(ListPreOrders)} call. {nameof(customerPhoneNumber)} :{customerPhoneNumber}");

            ListPreordersAPIResponse result = new ListPreordersAPIResponse();
            try
            {
                // PageIndex and PageSize are constants here, not parameters, so changing the page
                // size means editing this method.
                var request = CreateApiRequest<ListPreOrdersRequest>(() => new ListPreOrdersRequest()
                {
                    PageIndex = 0,
                    PageSize = 50,
                    CustomerPhoneNumber = customerPhoneNumber,
                });

                MobileLogger.Instance.LogCommunication($"{nameof(ListPreOrders)} API call execution started. RequestURL: {GeneratePostURLForMethod("ListPreOrders")}, Request: {request.ToDebugString()}");
                ListPreOrdersResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    // Default error-handling mode applies.
                    apiResponse = await httpCommunicator.Post<ListPreOrdersRequest, ListPreOrdersResponse>(
                        request,
                        GeneratePostURLForMethod("ListPreOrders"));
                }

                HandleApiAnswer(apiResponse, result);
                if (result.Success)
                {
                    // The server field PreOrders is exposed on the result as Preorders, with a
                    // lowercase o.
                    result.Preorders = apiResponse.PreOrders;
                }
            }
            catch (Exception ex)
            {
                // Failures report ErrorOnGetPreorders.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorOnGetPreorders"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(ListPreOrders)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Moves the pickup address of a ride in progress. The debug log shows only newFromAddress
        /// through its ToString and leaves out rideId.
        /// </summary>
        public async Task<Common.Entities.ApiResponses.ApiResponseBase> ChangeAddressFromOnRide(Address newFromAddress, long rideId)
        {
            MobileLogger.Instance.LogDebug(TAG, $"{nameof(ChangeAddressFromOnRide)} call. {nameof(newFromAddress)} :{newFromAddress}");

            // The result object is returned through the ApiResponseBase signature, so callers only
            // see the base success and error fields.
            ListPreordersAPIResponse result = new ListPreordersAPIResponse();
            try
            {
                // The new address and the ride id are the only request fields.
                var request = CreateApiRequest<ChangeAddressFromRequest>(() => new ChangeAddressFromRequest()
                {
                    AddressFrom = newFromAddress,
                    RideId = rideId,
                });

                // The serialized request in this entry shows both the address contents and the
                // ride id.
                MobileLogger.Instance.LogCommunication($"{nameof(ChangeAddressFromOnRide)} API call execution started. RequestURL: {GeneratePostURLForMethod("ChangeAddressFrom")}, Request: {request.ToDebugString()}");
                ChangeAddressFromResponse apiResponse = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    // Default error-handling mode applies.
                    apiResponse = await httpCommunicator.Post<ChangeAddressFromRequest, ChangeAddressFromResponse>(
                        request,
                        GeneratePostURLForMethod("ChangeAddressFrom"));
                }

                // Nothing from ChangeAddressFromResponse is copied, so Preorders on this result
                // stays unset.
                HandleApiAnswer(apiResponse, result);              
            }
            catch (Exception ex)
            {
                // Communication errors here are reported with the pickup-change message of the
                // order tracking screen.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_OrderProcessTrackerViewModel_ChangeFromAddress_CommunicationError"));
            }

            // The finishing log entry serializes the ListPreordersAPIResponse, including its unset
            // Preorders field.
            MobileLogger.Instance.LogCommunication($"{nameof(ChangeAddressFromOnRide)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }
    }
}
