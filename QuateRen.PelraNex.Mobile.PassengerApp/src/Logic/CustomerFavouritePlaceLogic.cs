/*
 * Fetches the customer's favourite places from the server and writes them into the local database.
 * The response is first checked by APIResponseHandler; on success each usable entry is flattened
 * into a FavouritePlaceLite and the whole array goes to ReplaceFavouritePlacesAsync, and a null
 * list from the server passes null to that same replace call. On a failed response the local data
 * is left untouched and a translated alert is shown. Any exception from the network call, the
 * mapping or the database ends in CommonRuntimeErrorHandler instead of reaching the caller.
 */
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;
using QuateRen.PelraNex.Mobile.Common.Extensions;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Logic
{
    /// <summary>
    /// Represents the logic for the customers favourite places
    /// </summary>
    public class CustomerFavouritePlaceLogic
    {
        #region Public methods

        /// <summary>
        /// This method gets the Favourite places of the customer from the server and stores them in the local database
        /// </summary>
        public static async Task GetFavouritePlacesFromServerAndStoreInLocalDatabase()
        {
            // The try covers the request, the mapping and the database write, so a failure at any
            // of these steps is routed to the single handler in the catch block.
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(CustomerFavouritePlaceLogic)} at {nameof(GetFavouritePlacesFromServerAndStoreInLocalDatabase)}: Getting favourite places from server and storing them to the local database");

                // Get the favourite places of the customer from the server
                var networkResponse = await Resolver.Resolve<CustomerAPIService>().GetFavouriteLocations();

                // Check the network response
                if (await APIResponseHandler.HandleApiResponse(networkResponse))
                {
                    // The null-conditional call lets a response without a list still log here
                    // before the null branch below handles it.
                    MobileLogger.Instance.LogInfo($"{nameof(CustomerFavouritePlaceLogic)} at {nameof(GetFavouritePlacesFromServerAndStoreInLocalDatabase)}: Getting favourite places from server and storing them to the local database sucessed. FavouritePlaces: {networkResponse.FavouritePlaces?.ToDebugString()}");

                    // Store the favourite places
                    if (networkResponse.FavouritePlaces != null)
                    {
                        // Create a list of FavouritePlaceLite
                        List<FavouritePlaceLite> placeLites = new List<FavouritePlaceLite>();

                        // Go trough all favourite places
                        foreach (var fav in networkResponse.FavouritePlaces)
                        {
                            // A null entry or one without an address is skipped rather than
                            // stored. For example, three places from the server with one null
                            // Address give a two-element array, so the local set can hold fewer
                            // places than the server sent.
                            if (fav != null && fav.Address != null)
                            {
                                // The nested Address and Coordinates are flattened into one row.
                                // The server Id is read through Value and becomes ServerID. The
                                // location type is mapped to the app's place type and stored as
                                // its int value.
                                placeLites.Add(new FavouritePlaceLite()
                                {
                                    AddressName = fav.Address.Name,
                                    Area = fav.Address.Area,
                                    City = fav.Address.City,
                                    ClientCustomName = fav.CustomName,
                                    Country = fav.Address.Country,
                                    ServerID = fav.Id.Value,
                                    Latitude = fav.Address.Coordinates.Latitude,
                                    Longitude = fav.Address.Coordinates.Longitude,
                                    Number = fav.Address.Number,
                                    Street = fav.Address.Street,
                                    Type = (int)EnumMapper.MapFavouriteLocationTypeToFavouritePlaceType(fav.FavouriteLocationType),
                                    ZipCode = fav.Address.ZipCode
                                });
                            }
                        }

                        // Store the places in the local database
                        await PassengerLocalDatabaseManager.PassengerLocalDatabase.ReplaceFavouritePlacesAsync(placeLites?.ToArray());
                    }
                    else
                    {
                        // Store the empty place collection
                        await PassengerLocalDatabaseManager.PassengerLocalDatabase.ReplaceFavouritePlacesAsync(null);
                    }
                }
                else
                {
                    // Get the text
                    var loadingFailedTitle = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("CustomerFavouritePlaceLogicErrorTitle");
                    // The content key here is the same one the catch block passes to the runtime
                    // error handler, so a failed response and an exception both point to the same
                    // translated text.
                    var loadingFailedText = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("CustomerFavouritePlaceLogicErrorContent");
                    var loadingFailedConfirm = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("CustomerFavouritePlaceLogicErrorOk");

                    // Display that loading of the favourite places failed
                    DialogHelper.DisplayAlertDialog(loadingFailedTitle, loadingFailedText, loadingFailedConfirm);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are handed over with a log message and a translation key, so they
                // never propagate to whoever awaits this method.
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(CustomerFavouritePlaceLogic)} at {nameof(GetFavouritePlacesFromServerAndStoreInLocalDatabase)}: Could not get favourite places from server and set it in local database, exception occured", "CustomerFavouritePlaceLogicErrorContent");              
            }
        }

        #endregion
    }
}
