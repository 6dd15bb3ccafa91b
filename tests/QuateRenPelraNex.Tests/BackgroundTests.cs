/*
 * Drives the shared app through push messages, a lost connection, the background log and audit
 * senders, log purging, account suspension and poll retries, checking each effect on the returned
 * screen dump, in the host's event list or in the server's captured console output. Ride tests
 * first order a cash ride through the resolved CustomerOrderAPIService on the UI thread, then move
 * it along with the server's /control routes; the app only sees each step when LastPush replays
 * the push the server printed. Because server output piles up across tests, counting checks take a
 * baseline count first and then wait for it to grow. Two tests start their own host process on a
 * fresh folder instead of using the shared app.
 */
using System.Text.Json;
using System.Text.RegularExpressions;
using QuateRen.PelraNex.Mobile.Common.Constans;
using QuateRen.PelraNex.Mobile.Common.Factory;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Models;
using QuateRen.PelraNex.Mobile.Common.Views.Popups;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using Mopups.Services;
using static QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;

namespace QuateRenPelraNex.Tests;

/// <summary>Push messages received and opened, connection lost and back, the background senders.</summary>
[Collection("app")]
public sealed class BackgroundTests(AppFixture fixture)
{
    /// <summary>
    /// One client for every /control call in the class.
    /// </summary>
    static readonly HttpClient Http = new();
    /// <summary>
    /// From and To are the fixed pickup and destination handed straight to the order API for offers
    /// and ride requests.
    /// </summary>
    static readonly Address From = new() { Name = "Deák Ferenc tér", Coordinates = new GPSCoord { Latitude = 47.4979, Longitude = 19.0402 } };
    static readonly Address To = new() { Name = "Nyugati pályaudvar", Coordinates = new GPSCoord { Latitude = 47.5105, Longitude = 19.0566 } };

    [Fact]
    public async Task Push_of_a_server_text_message_shows_its_notification_and_dialog()
    {
        // Starting from the main screen means the alert dialog asserted below is the one this push
        // raised.
        await fixture.ToMainScreenAsync();
        var screen = await fixture.App.Push(new Dictionary<string, string> { ["MessageType"] = "TextMessageFromServer", ["Title"] = "Road works", ["Message"] = "Expect delays downtown" });
        // The notification is checked in the host's event list, the dialog in the screen returned
        // by Push.
        Assert.Contains("[notification 0] Road works: Expect delays downtown", fixture.App.Events);
        Assert.Contains("== AlertDialogPopup", screen);
        Assert.Contains("Expect delays downtown", screen);
        await fixture.App.Tap("Ok");
    }

    [Fact]
    public async Task Tapping_the_notification_of_a_push_opens_it()
    {
        await fixture.ToMainScreenAsync();
        // The push alone shows a dialog with "Received"; Open then acts as a tap on the
        // notification titled "Tester", which must raise a second dialog with "Opened".
        Assert.Contains("Received", await fixture.App.Push(new Dictionary<string, string> { ["MessageType"] = "PushNotificationTester", ["Title"] = "Tester" }));
        await fixture.App.Tap("Ok");
        await fixture.App.Open("Tester");
        Assert.Contains("Opened", await fixture.App.WaitFor("AlertDialogPopup", AppFixture.Patience));
        await fixture.App.Tap("Ok");
    }

    [Fact]
    public async Task Ride_pushes_open_the_tracker_and_show_the_chat_line_and_the_rating_is_sent()
    {
        var ride = await OrderAssignedRideAsync();
        await Control($"arrive?ride={ride}");
        // The server prints pushes rather than delivering them, so the newest DriverArrived push
        // it printed is replayed into the app.
        await fixture.App.Push(LastPush("DriverArrived"));
        await fixture.App.WaitFor("OrderProcessTracker", AppFixture.Patience);
        await Control($"chat?ride={ride}&text=I%20am%20at%20the%20door");
        await fixture.App.Push(LastPush("TextMessage"));
        await fixture.App.WaitFor("I am at the door", AppFixture.Patience);
        await Control($"pickup?ride={ride}");
        await Control($"finish?ride={ride}");
        var rating = await fixture.App.WaitFor("== RatingPopup", AppFixture.Patience);
        // The 5th and the 10th unfilled-star lines are tapped; the server line awaited below
        // expects driver 5 and car 5 from them.
        await fixture.App.Tap(Number(rating, "star_unfilled.png", 5));
        await fixture.App.Tap(Number(rating, "star_unfilled.png", 10));
        await fixture.App.Tap("OK");
        await WaitUntil(() => fixture.ServerOutput.Contains($"RIDE {ride} rated: driver 5, car 5"));
    }

    [Fact]
    public async Task Opening_a_driver_late_notification_asks_to_accept_the_delay()
    {
        var ride = await OrderAssignedRideAsync();
        await Control($"delay?ride={ride}&minutes=7");
        await fixture.App.Push(LastPush("DriverIsLate"));
        await fixture.App.Open("Driver Is Late");
        Assert.Contains("7 minutes late", await fixture.App.WaitFor("YesNoPopupDialog", AppFixture.Patience));
        await fixture.App.Tap("Yes");
        await WaitUntil(() => fixture.ServerOutput.Contains($"RIDE {ride}: the customer accepted the delay"));
        // The ride is then declined through the API on the UI thread, and that call must succeed.
        Assert.True((await fixture.App.RunOnUi(() => Resolver.Resolve<CustomerOrderAPIService>().DeclineRide(ride))).Success);
    }

    [Fact]
    public async Task Losing_the_connection_shows_the_error_popup_until_it_is_back()
    {
        await fixture.ToMainScreenAsync();
        try
        {
            // Connection is dropped twice; the second call's screen must show the ErrorPopup and
            // the popup stack must hold exactly one, so a repeated loss adds no second popup.
            await fixture.App.SetOnline(false);
            Assert.Contains("== ErrorPopup", await fixture.App.SetOnline(false));
            Assert.Single(MopupService.Instance.PopupStack.OfType<ErrorPopup>());
        }
        finally
        {
            // In finally so the shared app is back online even when an assertion above fails;
            // going online must return to the main screen.
            Assert.Contains("== MainScreen", await fixture.App.SetOnline(true));
        }
    }

    [Fact]
    public async Task Log_sender_delivers_the_stored_logs_to_the_server()
    {
        await fixture.ToMainScreenAsync();
        // Baseline of non-empty log uploads ([1-9]\d* leaves out zero-record uploads); the wait
        // passes only when a newer one is printed, with 60 seconds allowed.
        var sent = Regex.Matches(fixture.ServerOutput, @"LOGS from device \w+: [1-9]\d* records").Count;
        await WaitUntil(() => Regex.Matches(fixture.ServerOutput, @"LOGS from device \w+: [1-9]\d* records").Count > sent, 60);
    }

    [Fact]
    public async Task Audit_log_sender_delivers_the_offer_audit_to_the_server()
    {
        await fixture.ToMainScreenAsync();
        // Baseline of audit batches whose bracketed list names GetOffer; the GetOffer call below
        // must produce one more.
        var audits = Regex.Matches(fixture.ServerOutput, @"AUDIT: \d+ records \[[^\]]*GetOffer").Count;
        // Empty extras list and nulls for the remaining optional arguments give a plain offer
        // request.
        var offer = await fixture.App.RunOnUi(() => Resolver.Resolve<CustomerOrderAPIService>().GetOffer(From, To, [], null, null));
        Assert.True(offer.Success, offer.ErrorMessage);
        await WaitUntil(() => Regex.Matches(fixture.ServerOutput, @"AUDIT: \d+ records \[[^\]]*GetOffer").Count > audits);
    }

    [Fact]
    public async Task Logs_older_than_the_keep_interval_are_purged_at_start()
    {
        // A separate folder for a separate host; the logging database is created in its files
        // subfolder before that host starts, so the purge runs over lines already stored.
        var folder = HostProcess.Folder();
        var db = new LoggingDatabase(Path.Combine(Directory.CreateDirectory(Path.Combine(folder, "files")).FullName, "LoggingDB.db3"));
        db.Initalize();
        // One day past MaximumLogKeepInterval keeps the old line beyond the cutoff despite small
        // clock differences.
        var old = DateTime.Now - CommonMobileConstans.MaximumLogKeepInterval - TimeSpan.FromDays(1);
        db.SaveLog(LogType.Info, "an old line", old);
        db.SaveLog(LogType.Info, "a new line", DateTime.Now.AddMinutes(-1));
        // Both lines must be readable before the host starts.
        await WaitUntil(() => db.GetLogsSynchronously(10).Length == 2);
        // Starting the host runs the purge; await using stops it when the test ends.
        await using var phone = await HostProcess.Start(fixture.ServerUrl, folder);
        // A two-minute window around the old line must be empty, while the window from two minutes
        // to 30 seconds ago must still hold the new line.
        Assert.Empty(db.GetLogsSynchronously(10, old.AddMinutes(-1), old.AddMinutes(1)));
        Assert.Single(db.GetLogsSynchronously(10, DateTime.Now.AddMinutes(-2), DateTime.Now.AddSeconds(-30)));
    }

    [Fact]
    public async Task A_suspended_account_push_shows_the_notice_wipes_the_data_and_restarts_at_registration()
    {
        var folder = HostProcess.Folder();
        await using var phone = await HostProcess.Registered(fixture, fixture.ServerUrl, HostProcess.NewPhone(), folder);
        // A CustomerID of long.MinValue in preferences.json marks a device with no customer; after
        // registration it must be gone.
        Assert.DoesNotContain("\"CustomerID\":-9223372036854775808", File.ReadAllText(Path.Combine(folder, "preferences.json")));
        // The main screen's start-up calls (pickup geocoding, payment modes) have answered before the push.
        await phone.WaitFor("[tap] Deák Ferenc tér");
        // The separate host takes text commands; the wait lets the start-up calls noted above
        // settle.
        await phone.Run("wait 2");
        await phone.Run("push MessageType=PassengerAccountSuspended Title=Suspended");
        await phone.WaitFor("Your account has been suspended.");
        await phone.Run("tap OK");
        await phone.WaitFor("RegistrationView");
        // After the suspension the minimum value is back, showing the stored customer was wiped.
        Assert.Contains("\"CustomerID\":-9223372036854775808", File.ReadAllText(Path.Combine(folder, "preferences.json")));
    }

    /// <summary>A cash ride ordered the way the app orders it, accepted by a stand-in driver.</summary>
    async Task<long> OrderAssignedRideAsync()
    {
        await fixture.ToMainScreenAsync();
        // Cash payment, departure now, zeros and nulls for every optional argument, and an empty
        // extras list.
        var ride = await fixture.App.RunOnUi(() => Resolver.Resolve<CustomerOrderAPIService>()
            .RequestRide(From, To, PaymentModeType.Cash, null, 0, 0, 0, DateTime.Now, null, [], null, null, null, null, null, null));
        Assert.True(ride.Success, ride.ErrorMessage);
        await Control($"assign?ride={ride.RideId}");
        return ride.RideId;
    }

    /// <summary>
    /// The response body is discarded; a non-success status makes GetStringAsync throw and fails
    /// the test.
    /// </summary>
    Task Control(string route) => Http.GetStringAsync($"{fixture.ServerUrl}/control/{route}");

    /// <summary>The last push of the type the server printed, as the tester hands it to the host.</summary>
    Dictionary<string, string> LastPush(string type) => JsonSerializer.Deserialize<Dictionary<string, string>>(
        Regex.Matches(fixture.ServerOutput, $@"PUSH to customer \d+: (\{{""MessageType"":""{type}"".*\}})").Last().Groups[1].Value);

    /// <summary>The number of the n-th shown line that contains the text.</summary>
    static string Number(string screen, string text, int n) =>
        screen.Split('\n').Select(l => l.Trim()).Where(l => l.Contains(text)).ElementAt(n - 1).Split(' ')[0];

    [Fact]
    public async Task A_poll_that_fails_once_is_run_again()
    {
        await fixture.ToMainScreenAsync();
        var runs = 0;
        // The poll body throws HttpRequestException on its first run and returns a null result
        // afterwards; the test passes once a second run happens within 10 seconds.
        var id = PollFactory.AddPollTask(PollFactory.CreatePollFactoryTask(100,
            _ => ++runs == 1 ? throw new HttpRequestException("no answer") : Task.FromResult<IPollFactoryResult>(null), _ => { }, null));
        try
        {
            await WaitUntil(() => runs > 1, 10);
        }
        finally
        {
            // The poll is removed even on failure so it does not keep running in the shared app.
            PollFactory.RemovePollTask(id);
        }
    }

    static async Task WaitUntil(Func<bool> condition, int seconds = 30)
    {
        // The condition is checked before each 200 ms delay, so a condition already true returns
        // at once; past the deadline the assertion fails with "not in time".
        for (var until = DateTime.UtcNow.AddSeconds(seconds); !condition(); await Task.Delay(200))
            Assert.True(DateTime.UtcNow < until, "not in time");
    }
}
