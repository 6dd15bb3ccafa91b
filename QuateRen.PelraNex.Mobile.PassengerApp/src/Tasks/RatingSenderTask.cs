/*
 * Sends ratings stored in the local database to the server one record at a time, in the order the
 * database returns them. A successful send resets the delay iteration, selects the
 * successful-sending wait strategy and records a synced time on the local record. The first failed
 * send increases the delay iteration, selects the failed-sending wait strategy and ends the run.
 * The two state fields it sets come from the base class.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Tasks;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.Mobile.Common.IOC;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Tasks;

/// <summary>
/// Sender task for ratings.
/// </summary>
public class RatingSenderTask : NotifiableSenderTaskBase
{
    private const bool IsOutputWindowLoggingEnabled = true;

    private CustomerOrderAPIService _customerOrderAPIService;

    /// <inheritdoc/>
    public RatingSenderTask(DelayConfiguration delayConfiguration) : base(delayConfiguration)
    {
        // The API service is resolved once, when the task is built, and reused for every send.
        this._customerOrderAPIService = Resolver.Resolve<CustomerOrderAPIService>();
    }

    /// <inheritdoc/>
    protected override async Task SendAsync()
    {
        var ratingRecords = await PassengerLocalDatabaseManager.PassengerLocalDatabase.GetRatingsForSendAsync();

        // With no pending ratings the run returns without changing the delay or wait-strategy
        // state.
        if (ratingRecords == null || !ratingRecords.Any())
        {
            return;
        }

        foreach (var ratingRecord in ratingRecords)
        {
            var result = await this.SendRatingAsync(ratingRecord);

            // Stopping at the first failure leaves later records unsent for this run, while
            // earlier ones have already been marked synced.
            if (!result)
            {
                this.SendingFailed();
                return;
            }

            await this.SendingSucceededAsync(ratingRecord.ID);
        }
    }

    private long[]? GetSelectedPredefinedTextIds(RatingLite ratingRecord)
    {
        // A stored value such as "3,7" becomes [3, 7]. A null, empty or whitespace value gives
        // null instead of an array.
        var predefinedTextIdsRaw = ratingRecord.SelectedPredefinedTextIds?.Split(',');

        if (!string.IsNullOrWhiteSpace(ratingRecord.SelectedPredefinedTextIds))
        {
            return Array.ConvertAll(predefinedTextIdsRaw!, long.Parse);
        }
        else
        {
            return null;
        }
    }

    private async Task<bool> SendRatingAsync(RatingLite ratingRecord)
    {
        var predefinedTextIds = this.GetSelectedPredefinedTextIds(ratingRecord);

        var response = await _customerOrderAPIService
            .SendRating(ratingRecord.RideId, ratingRecord.DriverRating, ratingRecord.CarRating, predefinedTextIds,
                ratingRecord.Commentary);

        // A null response is treated the same as a response whose Success is false.
        return response != null && response.Success;
    }

    private void SendingFailed()
    {
        this._delayConfiguration.IncreaseIteration();
        this._signalWaitingStrategy = this.FailedSendingWaitStrategy;
    }

    private async Task SendingSucceededAsync(int localRatingId)
    {
        this._delayConfiguration.ResetIteration();
        this._signalWaitingStrategy = this.SuccessfulSendingWaitStrategy;

        MobileLogger.Instance.LogInfo($"Rating sending was success to the server. Id: {localRatingId}");

        // An error while saving the synced time is only logged, so the success state set above
        // stays in place.
        try
        {
            await PassengerLocalDatabaseManager.PassengerLocalDatabase.SetSyncedTimeOnRatingAsync(localRatingId);
        }
        catch (Exception e)
        {
            MobileLogger.Instance.LogException(e, "RatingSenderTask at SendingSucceededAsync: Exception occured.");
        }
    }
}
