/*
 * Follows the passenger app's ride tracker end to end. Each test orders a cash ride through the
 * app's own order service, then steers the ride with GET requests to the server's control routes.
 * It checks what the app shows, the events it records and the lines the server writes to its
 * output. The helpers form one flow: OrderAsync clears any leftover ride and returns to the main
 * screen before ordering, AssignAsync waits for the arrival estimate, and CancelAsync confirms the
 * cancel dialog. Polling helpers retry every 200 ms until the fixture's patience runs out.
 */
using QuateRen.PelraNex.Mobile.Common.Chat;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using static QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;

namespace QuateRenPelraNex.Tests;

/// <summary>The ride tracker from the driver search to the rating, driven by the stand-in drivers.</summary>
[Collection("app")]
public sealed class RideTests(AppFixture fixture)
{
    /// <summary>
    /// One client serves every test, because a control request carries nothing but its route.
    /// </summary>
    static readonly HttpClient Http = new();
    static readonly Address From = new() { Name = "Deák Ferenc tér", Coordinates = new GPSCoord { Latitude = 47.4979, Longitude = 19.0540 } };
    static readonly Address To = new() { Name = "Hősök tere", Coordinates = new GPSCoord { Latitude = 47.5150, Longitude = 19.0778 } };
    /// <summary>
    /// Upper bound for every wait in this class, taken from the fixture so all tests share one
    /// timeout.
    /// </summary>
    static readonly TimeSpan Patience = AppFixture.Patience;

    [Fact]
    public async Task Tracker_follows_the_ride_from_the_driver_search_to_the_finish()
    {
        await OrderAsync();
        Assert.True(await App.RunOnUi(() => Tracker.IsSignalRAvailable));
        var screen = await AssignAsync();
        Assert.Contains("ABC-101", screen);
        Assert.Contains("Skoda Octavia", screen);
        Assert.NotNull(await App.RunOnUi(() => Tracker.DriverImageSource));
        await Control("arrive");
        await App.WaitFor("Driver arrived", Patience);
        await App.Tap("Skip");
        await Control("pickup");
        // Once the ride is in progress the tracker must no longer offer cancelling.
        Assert.DoesNotContain("Cancel order", await App.WaitFor("Ride in progress", Patience));
        await Control("finish");
        await App.WaitFor("== RatingPopup", Patience);
        Assert.Contains("== MainScreen", await App.Tap("OK"));
    }

    [Fact]
    public async Task Cancelling_the_order_after_confirming_declines_the_ride()
    {
        var ride = await OrderAsync();
        Assert.Contains("Do you want to cancel your order?", await App.Tap("Cancel order"));
        await App.Tap("No");
        // Answering No must leave the ride alive, so the server must not have logged any cancel
        // line yet.
        Assert.DoesNotContain($"RIDE {ride} cancelled", fixture.ServerOutput);
        await CancelAsync();
        Assert.Contains($"RIDE {ride} cancelled by the customer", fixture.ServerOutput);
    }

    [Fact]
    public async Task Pickup_address_is_changed_during_the_driver_search()
    {
        await OrderAsync();
        await App.Tap("Change pickup address");
        // The selector's screen dump marks its text field with [entry], and Number picks that
        // line's handle to use as the typing target.
        var entry = AppFixture.Number(await App.WaitFor("AutoCompleteSelectorView", Patience), "[entry]");
        await App.Type(entry, "Nyugati");
        await App.WaitFor("Nyugati pályaudvar", Patience);
        await App.Type(entry, "");
        // Clearing the text must clear the suggestions. The one-second pause gives a late
        // suggestion time to show before its absence is checked.
        await App.WaitAsync(TimeSpan.FromSeconds(1));
        Assert.DoesNotContain("Nyugati pályaudvar", await App.Show());
        await App.Type(entry, "Nyugati");
        await App.WaitFor("Nyugati pályaudvar", Patience);
        await App.Tap("Nyugati pályaudvar");
        await App.WaitFor("OrderProcessTrackerView", Patience);
        // The new pickup address reaches the view model after the tracker reappears, so the value
        // is polled rather than read once.
        Assert.Equal("Nyugati pályaudvar", await WaitValue(() => Tracker.FromAddressString, "Nyugati pályaudvar"));
        await CancelAsync();
    }

    [Fact]
    public async Task Calling_the_driver_dials_the_driver_number()
    {
        await OrderAsync();
        await AssignAsync();
        await App.Tap("Call driver");
        Assert.Contains("[dial] +36205550101", App.Events);
        await CancelAsync();
    }

    [Fact]
    public async Task Chat_with_the_driver_shows_the_history_sends_and_receives()
    {
        var ride = await OrderAsync();
        await AssignAsync();
        await Control("chat?text=Hello");
        await App.WaitFor("sent you a message Hello", Patience);
        await App.Tap("Message driver");
        await App.WaitFor("[item] Hello", Patience);
        // The host gives views no platform, so a list keeps the scroll it is asked for as pending.
        var list = await App.RunOnUi(() => App.Window.Page.Navigation.ModalStack.Last().GetVisualTreeDescendants().OfType<ListView>().Single());
        // The private field holds the scroll request the list has not yet carried out. The later
        // wait reads it to prove the list was asked to scroll to the newest message.
        var pendingScroll = typeof(ListView).GetField("_pendingScroll", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        // Sending with an empty text field shows an alert instead of sending.
        Assert.Contains("The message is empty.", await App.Tap("Send"));
        await App.Tap("Ok");
        await App.Type("questions", "On my way");
        await App.Tap("Send");
        await WaitUntil(() => fixture.ServerOutput.Contains($"CHAT ride {ride} customer -> driver: On my way"));
        await Control("chat?text=See you");
        Assert.Contains("[item] On my way", await App.WaitFor("[item] See you", Patience));
        await WaitUntil(() => pendingScroll.GetValue(list) is ITemplatedItemsListScrollToRequestedEventArgs { Item: ChatMessage { Text: "See you" } });
        await App.Back();
        await CancelAsync();
    }

    [Fact]
    public async Task Driver_late_and_arrived_prompts_send_the_answers()
    {
        var ride = await OrderAsync();
        await AssignAsync();
        await Control("delay?minutes=5");
        Assert.Contains("5 minutes late", await App.WaitFor("Driver delayed", Patience));
        await App.Tap("Yes");
        await WaitUntil(() => fixture.ServerOutput.Contains($"RIDE {ride}: the customer accepted the delay"));
        await Control("delay?minutes=9");
        await App.WaitFor("9 minutes late", Patience);
        await App.Tap("No");
        await WaitUntil(() => fixture.ServerOutput.Contains($"RIDE {ride}: the customer refused the delay"));
        await App.WaitFor("Ride declined", Patience);
        await App.Tap("OK");
        await App.WaitFor("Searching for a driver", Patience);
        await AssignAsync();
        await Control("arrive");
        await App.WaitFor("Driver arrived", Patience);
        await App.Tap("I am late");
        await WaitUntil(() => fixture.ServerOutput.Contains($"RIDE {ride}: the customer will be late"));
        await CancelAsync();
    }

    [Fact]
    public async Task Changed_fares_are_shown_and_the_tracker_returns_to_the_main_screen()
    {
        var ride = await OrderAsync();
        await Control("rates?km=500");
        var notice = await App.WaitFor("Fares changed", Patience);
        Assert.Matches(@"Local km fee change: from \d+ HUF to 500 HUF", notice);
        await App.Tap("Ok");
        await App.WaitFor("== MainScreen", Patience);
        // In this interpolated string, [^}}] becomes [^}]. The match therefore cannot leave one
        // ride's JSON object, and Stage must belong to this ride. A fare change ends the order as
        // cancelled on the server.
        Assert.Matches($"\"Ride\":{ride},[^}}]*\"Stage\":\"Cancelled\"", await Control("rides"));
    }

    [Fact]
    public async Task Finished_ride_is_rated_with_remarks_once()
    {
        var ride = await OrderAsync();
        await AssignAsync();
        await Control("arrive");
        await App.WaitFor("Driver arrived", Patience);
        await App.Tap("Skip");
        await Control("pickup");
        await App.WaitFor("Ride in progress", Patience);
        await Control("finish");
        var rating = await App.WaitFor("== RatingPopup", Patience);
        // Asking for a comment before any star is chosen shows a prompt instead.
        Assert.Contains("Please give a rating", await App.Tap("Add a comment"));
        await App.Tap("Ok");
        // Star indexes the dump captured before any tap, so the tenth unfilled star is found even
        // after the first tap has filled some. The server expects driver 4 and car 5 from these
        // taps.
        await App.Tap(Star(rating, 4));
        await App.Tap(Star(rating, 10));
        await App.Tap("Add a comment");
        await App.WaitFor("Clean car", Patience);
        await App.Type("Write your comment", "Thanks");
        await App.Tap("Clean car");
        await App.Tap("OK");
        await WaitUntil(() => fixture.ServerOutput.Contains($"RIDE {ride} rated: driver 4, car 5, options [12] Thanks"));
        // A push asking to rate the same ride again must be answered with a notice that it was
        // already rated.
        await App.Push(new Dictionary<string, string> { ["MessageType"] = "RideRatingRequired", ["RideId"] = ride.ToString(), ["Title"] = "Rate your ride" });
        await App.Open("Rate your ride");
        Assert.Contains("You have already rated this ride.", await App.WaitFor("Already rated", Patience));
        await App.Tap("OK");
    }

    [Fact]
    public async Task Back_key_on_the_tracker_asks_before_leaving()
    {
        await OrderAsync();
        Assert.Contains("Do you want to close the app?", await App.Back());
        await App.Tap("Stay");
        await CancelAsync();
    }

    [Fact]
    public async Task Refused_ride_and_refused_pickup_change_are_reported()
    {
        await OrderAsync();
        await Control("decline");
        Assert.Contains("The driver refused your ride.", await App.WaitFor("Ride refused", Patience));
        await App.Tap("OK");
        await App.WaitFor("== MainScreen", Patience);
        await OrderAsync();
        await AssignAsync();
        await Control("arrive");
        await App.WaitFor("Driver arrived", Patience);
        await App.Tap("Skip");
        await App.Tap("Change pickup address");
        await App.Type(AppFixture.Number(await App.WaitFor("AutoCompleteSelectorView", Patience), "[entry]"), "Keleti");
        await App.WaitFor("Keleti pályaudvar", Patience);
        await App.Tap("Keleti pályaudvar");
        // After the driver has arrived, the server rejects the new pickup. The selector stays
        // open, which is why Back follows.
        Assert.Contains("can no longer be changed", await App.WaitFor("AlertDialogPopup", Patience));
        await App.Tap("Ok");
        await App.WaitFor("AutoCompleteSelectorView", Patience);
        await App.Back();
        await CancelAsync();
    }

    QuateRenPelraNex.Host.HostSession App => fixture.App;

    /// <summary>
    /// Casts whatever view model is the current root, so reading it throws InvalidCastException
    /// unless the tracker is on top.
    /// </summary>
    static OrderProcessTrackerViewModel Tracker => (OrderProcessTrackerViewModel)ViewModelNavigation.GetCurrentRootViewModel();

    /// <summary>A cash ride ordered through the app's order service, its tracker opened the way the app opens a ride in progress.</summary>
    async Task<long> OrderAsync()
    {
        // A ride left open by an earlier failed test is cancelled first, so every test starts from
        // the main screen.
        if ((await App.Show()).Contains("Cancel order")) await CancelAsync();
        await fixture.ToMainScreenAsync();
        // Runs on the UI thread, like every app call here. The order goes from the From address to
        // the To address and is paid in cash.
        var ride = await App.RunOnUi(() => Resolver.Resolve<CustomerOrderAPIService>()
            .RequestRide(From, To, PaymentModeType.Cash, "", 0, 0, 0, DateTime.Now, null, [], null, null, null, null, null, null));
        Assert.True(ride.Success, ride.ErrorMessage);
        // Opens the tracker through the same logic the app uses for a ride already in progress.
        await App.RunOnUi(() => CustomerRideLogic.StartOrderProcessTrackingIfNecessaryAsync(ride.RideId));
        await App.WaitFor("Searching for a driver", Patience);
        return ride.RideId;
    }

    async Task<string> AssignAsync()
    {
        // Every assignment uses driver 101. The returned screen is what callers check for the
        // plate and car model.
        await Control("assign?driver=101");
        return await App.WaitFor("Arrives in", Patience);
    }

    async Task CancelAsync()
    {
        await App.Tap("Cancel order");
        await App.Tap("Yes, cancel");
        await App.WaitFor("== MainScreen", Patience);
    }

    /// <summary>
    /// Returns the response body. GetStringAsync throws on a non-success status, which fails the
    /// test.
    /// </summary>
    Task<string> Control(string route) => Http.GetStringAsync($"{fixture.ServerUrl}/control/{route}");

    /// <summary>
    /// Splits the dump into trimmed lines, keeps those that show an unfilled star image, takes the
    /// n-th one (1-based, so n = 4 is ElementAt(3)), and returns its first word, the handle Tap
    /// accepts.
    /// </summary>
    static string Star(string screen, int n) =>
        screen.Split('\n').Select(l => l.Trim()).Where(l => l.Contains("star_unfilled.png")).ElementAt(n - 1).Split(' ')[0];

    async Task<T> WaitValue<T>(Func<T> read, T expected)
    {
        // Polls every 200 ms on the UI thread until the value equals the expected one or the
        // patience runs out.
        for (var until = DateTime.UtcNow + Patience; DateTime.UtcNow < until; await Task.Delay(200))
            if (Equals(await App.RunOnUi(read), expected)) break;
        // Returns a fresh read even after a timeout. The caller's Assert.Equal then reports the
        // actual value instead of a bare timeout.
        return await App.RunOnUi(read);
    }

    static async Task WaitUntil(Func<bool> condition)
    {
        // Evaluates the condition on the test thread, not the UI thread. When the patience runs
        // out the loop fails with "not in time".
        for (var until = DateTime.UtcNow + Patience; !condition(); await Task.Delay(200))
            Assert.True(DateTime.UtcNow < until, "not in time");
    }
}
