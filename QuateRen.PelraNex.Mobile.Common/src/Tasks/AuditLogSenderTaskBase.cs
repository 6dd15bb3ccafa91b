/*
 * Runs a background loop that, on every pass, sends one batch of stored audit records if the
 * subclass reports a logged-in user. Each record is copied into an AuditLog for the technical API.
 * Records are deleted one by one only after a successful response, so a failed send leaves them
 * for the next pass. Exceptions are logged and the loop goes on; it has no exit.
 */
using QuateRen.PelraNex.Mobile.Common.Constans;
using QuateRen.PelraNex.Mobile.Common.Entities.Audit;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Services;

namespace QuateRen.PelraNex.Mobile.Common.Tasks;

/// <summary>
/// Sends the stored audit records to the server while a user is logged in, oldest first, and
/// deletes each packet once the server accepted it.
/// </summary>
public abstract class AuditLogSenderTaskBase
{
    protected abstract bool IsLoggedIn();

    public void Start()
    {
        // Each call starts its own loop; nothing here stops one.
        _ = Task.Run(SendingLoopAsync);
    }

    private async Task SendingLoopAsync()
    {
        while (true)
        {
            try
            {
                if (IsLoggedIn())
                {
                    await SendAsync();
                }
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, $"{nameof(AuditLogSenderTaskBase)} at {nameof(SendingLoopAsync)}: Exception occured.");
            }

            // The wait follows every pass, failed or not, so a repeated error does not make the
            // loop spin.
            await Task.Delay(CommonMobileConstans.AuditLogsSenderThresholdInMilisec);
        }
    }

    private async Task SendAsync()
    {
        var records = await AuditLogDatabaseManager.AuditLogDatabase.GetFirstNAuditLogRecordsAsync();
        // Nothing is stored, so no call is made.
        if (records.Length == 0)
        {
            return;
        }

        var response = await Resolver.Resolve<TechnicalAPIService>().InsertAuditAsync(records.Select(record => new AuditLog
        {
            ActionEnum = record.ActionEnum,
            ActionTime = record.ActionTime,
            CustomerId = record.CustomerId,
            Details = record.Details,
            DriverId = record.DriverId,
            Latitude = record.Latitude,
            Longitude = record.Longitude,
            RideId = record.RideId,
            VersionInfo = record.VersionInfo
        }));

        if (response.Success)
        {
            foreach (var record in records)
            {
                await AuditLogDatabaseManager.AuditLogDatabase.DeleteAuditLogRecordAsync(record);
            }
        }
    }
}
