using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.PassengerApp.Tasks;
using QuateRen.PelraNex.Mobile.PassengerApp.UIHelper;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Logic
{
    /// <summary>
    /// Represents the logic for rating of the customer ride
    /// </summary>
    public class CustomerRateLogic
    {
        #region Public methods

        /// <summary>
        /// This method displays the rating dialog for the customer
        /// </summary>
        /// <param name="rideId">The id of the ride to display the rating dialog for</param>
        public static async Task DisplayRatingDialog(long rideId)
        {
            try
            {
                // The rating dialog opens only when the poll succeeds and reports the ride as not
                // yet rated; otherwise one of two alerts is shown.
                MobileLogger.Instance.LogInfo($"{nameof(CustomerRateLogic)} at {nameof(DisplayRatingDialog)}: Started displaying rating dialog for ride: {rideId}");

                // Send a request to the backend, to check whether the ride was already rated
                var pollAnswer = await Resolver.Resolve<CustomerOrderAPIService>().PollRide(rideId);

                // Check, if the poll answer is valid (not null)
                if (APIResponseHandler.HandleApiResponseWithoutUserDialog(pollAnswer))
                {
                    // Check if ride is not yet rated
                    if (!pollAnswer.IsRated)
                    {
                        // Display rating dialog
                        await PassengerDialogHelper.DisplayRatingControl(rideId, GetRatingPredefinedTexts, SaveRatingToLocalDatabase);
                    }
                    else
                    {
                        // Display an allert dialog, that the ride was already rated, so the customer is displayed, that the rating was already sent
                        _ = await DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("CustomerRateLogicDisplayRatingDialogAlreadyRatedTitle"), // The allert title
                                                                  TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("CustomerRateLogicDisplayRatingDialogAlreadyRatedBody"), // The allert content
                                                                  TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("CustomerRateLogicDisplayRatingDialogAlreadyRatedConfirm")); // The allert confirm
                    }
                }
                else
                {
                    // Display an allert dialog, that an error occured while trying to display the rating dialog
                    _ = await DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("CustomerRateLogicDisplayRatingDialogErrorTitle"), // The allert title
                                                              TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("CustomerRateLogicDisplayRatingDialogErrorBody"), // The allert content
                                                              TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("CustomerRateLogicDisplayRatingDialogErrorConfirm")); // The allert confirm
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged only and no dialog is shown, so the customer gets no
                // feedback in that case.
                MobileLogger.Instance.LogException(ex, $"{nameof(CustomerRateLogic)} at {nameof(DisplayRatingDialog)}: Could not display rating dialog for ride: {rideId}, exception occured");
            }
        }

        /// <summary>
        /// This method performs the operation of getting the predefined rating texts with a given driver or car rating
        /// </summary>
        /// <param name="driverRating">The driver rating to get the texts for</param>
        /// <param name="carRating">The car rating to get the texts for</param>
        /// <returns>Returns the collection of the predefined text or null, if the texts could not be obtained</returns>
        public static async Task<Dictionary<long, string>> GetRatingPredefinedTexts(int? driverRating, int? carRating)
        {
            try
            {
                // The texts depend on the chosen ratings, so they are fetched again for each
                // combination of driver and car rating.
                MobileLogger.Instance.LogInfo($"{nameof(CustomerRateLogic)} at {nameof(GetRatingPredefinedTexts)}: Getting Rating Predefined texts. DriverRating: {driverRating}, CarRating: {carRating}");

                // Get the rating description lists
                var networkResponse = await Resolver.Resolve<CustomerOrderAPIService>().GetRatingOptionTexts(driverRating, carRating);

                // Check the response
                if (await APIResponseHandler.HandleApiResponse(networkResponse))
                {
                    MobileLogger.Instance.LogInfo($"{nameof(CustomerRateLogic)} at {nameof(GetRatingPredefinedTexts)}: Getting rating predefined texts sucessed. Texts: {networkResponse.DefaultTexts?.ToDebugString()}");

                    // This may be null even on success; callers have to accept null both here and
                    // from the failure paths.
                    return networkResponse.DefaultTexts;
                }
                else
                {
                    // Callers cannot tell a failed response apart from a thrown exception, since
                    // both return null.
                    MobileLogger.Instance.LogWarning($"{nameof(CustomerRateLogic)} at {nameof(GetRatingPredefinedTexts)}: Getting rating predefined texts returned null!");

                    return null;
                }
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, $"{nameof(CustomerRateLogic)} at {nameof(GetRatingPredefinedTexts)}: Could not get Predefined Rating texts, exception occured");
                return null;
            }
        }

        /// <summary>
        /// This methods saves the rating result to the local database
        /// </summary>
        /// <param name="result">The result to safe into the local database</param>
        public static async Task SaveRatingToLocalDatabase(RatingResult result)
        {
            try
            {
                // A null result is logged and ignored. Nothing is stored and the sender task is
                // not notified.
                MobileLogger.Instance.LogInfo($"{nameof(CustomerRateLogic)} at {nameof(SaveRatingToLocalDatabase)}: Saving rate to the local database. {nameof(result)}: {result}");

                // Check, if the result is not null
                if(result == null)
                {
                    MobileLogger.Instance.LogWarning($"{nameof(CustomerRateLogic)} at {nameof(SaveRatingToLocalDatabase)}: Could not save rating to the local database, because the rating result is returned with null.");

                    return;
                }

                // Ratings below 1 are saved as null, so a 0 from the dialog means "not rated"
                // rather than the lowest score.
                MobileLogger.Instance.LogInfo($"{nameof(CustomerRateLogic)} at {nameof(SaveRatingToLocalDatabase)}: Saving rating result to the local database: {nameof(result.RideId)}:{result.RideId}, {nameof(result.CarRating)}: {result.CarRating}, {nameof(result.DriverRating)}: {result.DriverRating}, {nameof(result.Commentary)}: {result.Commentary}, {nameof(result.SelectedPredefinedTextIds)}: {result.SelectedPredefinedTextIds?.ToDebugString()}");

                // Save the rating result
                await PassengerLocalDatabaseManager.PassengerLocalDatabase.SaveRating(result.RideId,
                    result.DriverRating >= 1 ? result.DriverRating : null,
                    result.CarRating >= 1 ? result.CarRating : null,
                    result.SelectedPredefinedTextIds,
                    result.Commentary);

                // Tell the rating sender task, that there is new data to send
                Resolver.Resolve<RatingSenderTask>().Notify();
            }
            catch (Exception ex)
            {
                // The rating is stored locally first and the sender task sends it later, so a
                // rating is not lost when the network is down. If saving fails it is only logged
                // and the customer is not told.
                MobileLogger.Instance.LogException(ex, $"{nameof(CustomerRateLogic)} at {nameof(SaveRatingToLocalDatabase)}: Could not save the rating to the local database, exception occured.");
            }
        }

        #endregion
    }
}
