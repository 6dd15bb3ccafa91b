/*
 * Turns a map position into a display address. It asks the server's reverse geocode endpoint, then
 * passes the first returned address through a point-of-interest chooser that may ask the user. The
 * two public wrappers only fix whether a failed response is reported with a dialog. Both forward
 * to the three-argument method, which does all the work. The class holds no fields, so calls share
 * no state and need no set-up order.
 */
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.PassengerApp.Constans;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.Mobile.PassengerApp.UIHelper;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;
using System.Threading.Tasks;
using static QuateRen.PelraNex.Mobile.Common.Logging.MobileLogger;
using Microsoft.Maui.Devices.Sensors;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Logic
{
    /// <summary>
    /// Although the class is not static, every member is static, so callers never need an instance.
    /// </summary>
    public class GeoLogic
    {

        /// <summary>
        /// Shows an error dialog on failure. Use the WithoutErrorDialog variant for background
        /// lookups.
        /// </summary>
        public static Task<UIAddress> ReverseGeocodeAddress(Location positionToReverseGeocode)
        {
            // Passing true sends a failed response through the handler that can show a dialog to
            // the user.
            return ReverseGeocodeAddress(positionToReverseGeocode, true);
        }

        /// <summary>
        /// Same lookup, but a failed response is only judged and logged through the handler, so
        /// nothing interrupts the user during background work.
        /// </summary>
        public static Task<UIAddress> ReverseGeocodeAddressWithoutErrorDialog(Location positionToReverseGeocode)
        {
            return ReverseGeocodeAddress(positionToReverseGeocode, false);
        }

        /// <summary>
        /// Returns null on a null position, a failed response, an empty result or any exception, so
        /// callers cannot tell these apart.
        /// </summary>
        public static async Task<UIAddress> ReverseGeocodeAddress(Location positionToReverseGeocode, bool isErrorDisplayed)
        {
            try
            {
                // The service is resolved inside the try, so a resolution failure is logged and
                // turned into null like any other error.
                var apiService = Resolver.Resolve<CustomerOrderAPIService>();

                // This check must come before any use of the position's coordinates, including the
                // log line below.
                if (positionToReverseGeocode == null)
                {
                    MobileLogger.Instance.LogWarning(
                        $"{nameof(GeoLogic)} at {nameof(ReverseGeocodeAddress)}: The positionToReverseGeocode was null. Cancelling reverse geocode");
                    return null;
                }

                Instance.LogInfo(
                    $"{nameof(GeoLogic)} at {nameof(ReverseGeocodeAddress)}: Starting reverse geocode without setting it to anywhere. Position: {positionToReverseGeocode.Latitude}, {positionToReverseGeocode.Longitude}. ");


                // Only the first returned address is used, and it may open a point-of-interest
                // chooser, so the task can wait on user input.
                GeocodeAPIResponse apiResponse = await apiService.GeocodeReverseGeocode(
                        null,
                        positionToReverseGeocode.Latitude, positionToReverseGeocode.Longitude,
                        true);

                // Each handler decides success from the same response. Only the dialog variant is
                // awaited, because it may wait on the user.
                bool isReverseGeocodeSuccessfull;

                if (isErrorDisplayed)
                {
                    isReverseGeocodeSuccessfull = await APIResponseHandler.HandleApiResponse(apiResponse);
                }
                else
                {
                    isReverseGeocodeSuccessfull = APIResponseHandler.HandleApiResponseWithoutUserDialog(apiResponse);
                }

                if (isReverseGeocodeSuccessfull)
                {
                    // A response judged successful can still carry no addresses. A null or empty
                    // list is logged as a warning, not treated as an exception.
                    if (apiResponse.Addresses == null || apiResponse.Addresses.Count == 0)
                    {
                        MobileLogger.Instance.LogWarning(
                            $"{nameof(GeoLogic)} at {nameof(ReverseGeocodeAddress)}: The server responded with no result for {positionToReverseGeocode.ToDebugString()}");
                        return null;
                    }

                    MobileLogger.Instance
                        .LogInfo(
                            $"{nameof(GeoLogic)} at {nameof(ReverseGeocodeAddress)}: Reverse geocode got back the following address: [{AddressHelper.GetUnifiedAddressStringFromAddress(apiResponse.Addresses[0])}] for: {positionToReverseGeocode.Latitude} , {positionToReverseGeocode.Longitude}");

                    // Index 0 cannot be out of range here, because the empty check above has
                    // already returned.
                    return await PassengerAddressHelper.DisplayPointOfInterestChooserIfNeededAndMakeUIAddress(apiResponse.Addresses[0]);
                }

                // Reached when the handler judged the response a failure. Any dialog for it has
                // already come from the handler, not from this method.
                return null;

            }
            catch (Exception exc)
            {
                // The position cannot be null here, because the null case returned before any call
                // that could throw.
                MobileLogger.Instance
                    .LogException(
                        exc,
                        $"{nameof(GeoLogic)} at {nameof(ReverseGeocodeAddress)}: Exception occured at reversegeocoding address. Latitude: {positionToReverseGeocode.Latitude}, Longitude: {positionToReverseGeocode.Longitude}");

                // The exception is swallowed, so the caller gets the same null as for a bad
                // response or an empty result.
                return null;
            }
        }
    }
}
