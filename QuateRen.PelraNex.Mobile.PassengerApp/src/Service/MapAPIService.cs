/*
 * Looks up drivers near a coordinate pair through the backend and wraps the outcome for the
 * passenger app. GetNearTaxiLocations builds the request through the inherited CreateApiRequest
 * and posts it with a short-lived HTTPCommunicator to the URL the base class derives for
 * ListNearTaxiLocations. It hands the reply to HandleApiAnswer and then copies the driver list
 * into the result. An exception at any of these steps is passed to HandleApiException rather than
 * rethrown, so callers get a result object back in both cases.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Communication;
using QuateRen.PelraNex.Mobile.Common.Services;
using QuateRen.PelraNex.Mobile.Common.Cache;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Logging;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Service
{
    public class MapAPIService : ApiBase
    {
        #region Constants
        // Other
        private const string TAG = "CustomerOrderAPI";

        #endregion

        #region Constructors

#pragma warning disable CS0108 // disable warning because IoC need public ctor
        public MapAPIService(string apiPath, PreferenceCacheBase preferenceCacheInstance)
            : base(apiPath, preferenceCacheInstance)
#pragma warning restore CS0108 // disable warning because IoC need public ctor
        {
            MobileLogger.Instance.LogDebug(TAG, "MapAPIService instantiation.");
        }
        #endregion

        #region Public methods
        public async Task<GetNearTaxiLocationsAPIResponse> GetNearTaxiLocations(double latitude, double longitude)
        {
            const string apiFunctionName = nameof(GetNearTaxiLocations);
            MobileLogger.Instance.LogDebug(TAG, $"{apiFunctionName} call. Latitude: {latitude}, Longitude: {longitude}");

            // Created before the try so that the success path and the catch block fill the same
            // object, which is what gets logged and returned at the end.
            GetNearTaxiLocationsAPIResponse getNearTaxiLocationsAPIResponse = new GetNearTaxiLocationsAPIResponse();

            try
            {
                var listNearTaxiLocationsRequest = CreateApiRequest(() => new ServiceData.DTOs.Map.ListNearTaxiLocationsRequest
                    {
                        Latitude = latitude,
                        Longitude = longitude
                    });

                MobileLogger.Instance.LogCommunication($"{apiFunctionName} API call execution started. " +
                    $"RequestURL: {GeneratePostURLForMethod("ListNearTaxiLocations")}, Request: {listNearTaxiLocationsRequest.ToDebugString()}");

                ServiceData.DTOs.Map.ListNearTaxiLocationsResponse listNearTaxiLocationsResponse = null;
                // A new communicator is made for each call and disposed as soon as the post
                // finishes.
                using (HTTPCommunicator httpCommunicator = new HTTPCommunicator())
                {
                    // Passes SuppressError explicitly; the payment calls elsewhere in this
                    // document leave the mode at the Post overload's default.
                    listNearTaxiLocationsResponse = await httpCommunicator.Post<ServiceData.DTOs.Map.ListNearTaxiLocationsRequest, ServiceData.DTOs.Map.ListNearTaxiLocationsResponse>(
                        listNearTaxiLocationsRequest,
                        GeneratePostURLForMethod("ListNearTaxiLocations"),
                        ApiErrorHandlingMode.SuppressError);
                }

                HandleApiAnswer(listNearTaxiLocationsResponse, getNearTaxiLocationsAPIResponse);

                // Success is read from the raw server reply here, not from the wrapper.
                // DriverInfoList is copied only when the reply reports success, so on failure the
                // list keeps the value the fresh wrapper was built with.
                if (listNearTaxiLocationsResponse.Success)
                {
                    getNearTaxiLocationsAPIResponse.DriverInfoList = listNearTaxiLocationsResponse.DriverInfoList;
                }
            }
            catch (Exception ex)
            {
                HandleApiException(getNearTaxiLocationsAPIResponse, ex,
                    errorMessage: TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageOnGetNearestDrivers"));
            }

            MobileLogger.Instance.LogCommunication($"{apiFunctionName} API call execution finished. Result: {getNearTaxiLocationsAPIResponse.ToDebugString()}");
            return getNearTaxiLocationsAPIResponse;
        }

        #endregion
    }
}
