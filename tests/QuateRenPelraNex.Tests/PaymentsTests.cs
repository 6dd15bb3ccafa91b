using System.Net.Http;
using System.Text.Json;
using System.Text.RegularExpressions;
using QuateRen.PelraNex.Mobile.Common.Chat;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
using QuateRenPelraNex.Host;

namespace QuateRenPelraNex.Tests;

/// <summary>Unpaid rides, pending payments, fare sharing, previous rides, fare dispute, invoice details, lost luggage.</summary>
[Collection("app")]
public sealed class PaymentsTests(AppFixture fixture)
{
    /// <summary>
    /// Static, so every test instance uses one client; xUnit makes a new instance of the class for
    /// each test.
    /// </summary>
    static readonly HttpClient Http = new();
    HostSession App => fixture.App;

    /// <summary>
    /// The control route must answer JSON, or JsonDocument.Parse throws before any assertion runs.
    /// </summary>
    async Task<JsonElement> Control(string route) => JsonDocument.Parse(await Http.GetStringAsync($"{fixture.ServerUrl}/control/{route}")).RootElement;

    /// <summary>
    /// "%2B" is the URL-encoded "+", so the server receives "phone=+36" followed by the fixture's
    /// number. This is the same "+36{Phone}" form the fixture searches for in SMS lines.
    /// </summary>
    string Me => $"phone=%2B36{fixture.Phone}";

    /// <summary>A finished ride of the customer, paid by card unless pay= says cash or voucher.</summary>
    async Task<(long Id, string Serial, double Fare)> PastRide(string pay = "card")
    {
        var r = await Control($"past-ride?{Me}&pay={pay}");
        return (r.GetProperty("Ride").GetInt64(), r.GetProperty("Serial").GetString(), r.GetProperty("Fare").GetDouble());
    }

    /// <summary>The push the server sent about that id arrives on the phone and the user taps its notification.</summary>
    async Task<string> OpenPush(string type, string key, object id)
    {
        // Takes the last PUSH line whose JSON has MessageType and the key next to each other in
        // that order, for example "MessageType":"PaymentRefused","RideId":"42". The id is matched
        // as a quoted string. The greedy braces stop at the end of the printed line. If no line
        // matches, Last throws InvalidOperationException.
        var json = Regex.Matches(fixture.ServerOutput, @"PUSH to customer \d+: (\{.*\})").Last(m => m.Value.Contains($"\"MessageType\":\"{type}\",\"{key}\":\"{id}\"")).Groups[1].Value;
        var data = JsonSerializer.Deserialize<Dictionary<string, string>>(json);
        await App.Push(data);
        // The notification is opened by its title, so the push data must carry a Title key;
        // otherwise the indexer throws KeyNotFoundException.
        return await App.Open(data["Title"]);
    }

    async Task<string> Menu(string item)
    {
        await App.Tap("Menu");
        return await App.Tap(item);
    }

    /// <summary>Opens "My rides" and the newest ride (the one the test just made).</summary>
    async Task<string> RideDetail(string serial)
    {
        await Menu("My rides");
        // Waiting for the serial afterwards fails within Patience if the tapped row was not the
        // ride asked for.
        await App.Tap("Teréz körút");
        return await App.WaitFor(serial, AppFixture.Patience);
    }

    async Task ServerSays(string text)
    {
        // The check runs before each 100 ms delay, so text that is already printed returns at
        // once. ServerOutput holds everything printed since the fixture started, which is why
        // callers include the ride id in the text.
        for (var until = DateTime.UtcNow + AppFixture.Patience; !fixture.ServerOutput.Contains(text); await Task.Delay(100))
            if (DateTime.UtcNow > until) throw new TimeoutException($"the server did not print '{text}'");
    }

    /// <summary>Runs a job test from the main screen and goes back to it afterwards, even when the test fails.</summary>
    async Task Run(Func<Task> test)
    {
        // Homing first means a test never starts on a screen a previous test left open.
        await Home();
        try { await test(); }
        finally { await Home(); }
    }

    async Task Home()
    {
        for (var i = 0; i < 10; i++)
        {
            var screen = await App.Show();
            // RegistrationView also stops the loop, because ToMainScreenAsync below registers and
            // then handles popups and rides that Back alone does not close.
            if (screen.Contains("== MainScreenViewContent") || screen.Contains("RegistrationView")) break;
            await App.Back();
        }
        await fixture.ToMainScreenAsync();
    }

    /// <summary>
    /// Like AppFixture.Number but takes the last matching line, so "17 [button] Pay" gives "17".
    /// The test's own ride is expected to be listed last.
    /// </summary>
    static string Last(string screen, string text) => screen.Split('\n').Select(l => l.Trim()).Last(l => l.Contains(text)).Split(' ')[0];

    [Fact]
    public Task Unpaid_ride_popup_is_refused_then_paid_by_bank_transfer() => Run(async () =>
    {
        var ride = await PastRide();
        // The server then prints a PaymentRefused push for this ride, which OpenPush replays.
        await Control($"refuse-payment?ride={ride.Id}");
        var popup = await OpenPush("PaymentRefused", "RideId", ride.Id);
        Assert.Contains("== UnpaidRidePopup", popup);
        Assert.Contains(ride.Serial, popup);
        Assert.Contains("Teréz körút 55", popup);
        Assert.Contains("== MainScreen", await App.Tap("Refuse"));
        // Refusing is only logged by the server after the popup closes, so the test polls for it.
        await ServerSays($"PAYMENT of ride {ride.Id} refused");

        var list = await Menu("Pending payments");
        // Opened from the pending list, the same popup offers only Pay, not Refuse.
        popup = await App.Tap(Last(list, "[button] Pay"));
        Assert.Contains(ride.Serial, popup);
        Assert.DoesNotContain("Refuse", popup);
        Assert.Contains("How do you want to pay?", await App.Tap("Pay"));
        var transfer = await App.Tap("Bank transfer");
        Assert.Contains("11111111-22222222-33333333", transfer);
        Assert.Contains(ride.Serial, transfer);
        Assert.Contains("== PendingPaymentsView", await App.Tap("Ok"));
    });

    [Fact]
    public Task Unpaid_ride_accepted_is_charged() => Run(async () =>
    {
        var ride = await PastRide();
        await Control($"refuse-payment?ride={ride.Id}");
        Assert.Contains(ride.Serial, await OpenPush("PaymentRefused", "RideId", ride.Id));
        Assert.Contains("== MainScreen", await App.Tap("Accept"));
        await ServerSays($"PAYMENT of ride {ride.Id} accepted");
    });

    [Fact]
    public Task Failing_card_shows_an_error_and_card_payment_without_a_card_opens_finances() => Run(async () =>
    {
        var ride = await PastRide();
        await Control($"refuse-payment?ride={ride.Id}");
        // Card payments fail on the server from here until the finally block resets them. Without
        // the reset, later tests sharing the server would fail too.
        await Control("card-fails");
        try
        {
            await OpenPush("PaymentRefused", "RideId", ride.Id);
            Assert.Contains("Card payment error", await App.Tap("Accept"));
        }
        finally { await Control("card-fails?value=false"); }
        // Dismisses the card error dialog before returning home.
        await App.Tap("OK");
        await Home();

        var list = await Menu("Pending payments");
        Assert.Contains(ride.Serial, await App.Tap(Last(list, "[button] Pay")));
        await App.Tap("Pay");
        // The registered customer has no saved card, so choosing Bank card leads to the finances
        // screen instead of charging.
        Assert.Contains("== FinancesView", await App.Tap("Bank card"));
    });

    [Fact]
    public Task Pending_payments_list_answers_an_invitation_and_a_driver_fare_change() => Run(async () =>
    {
        var ride = await PastRide();
        await Control($"fare-change?ride={ride.Id}&fare=2500");
        // Together with the fare change, this leaves two pending items: a share invitation and a
        // driver fare change.
        await Control($"fee-share?{Me}");
        var list = await Menu("Pending payments");
        Assert.Contains("Ride share invitation", list);
        Assert.Contains("Test Inviter", list);
        Assert.Contains("Fare modified by the driver", list);
        Assert.Contains("2500", list);

        // This Refuse answers the invitation; the following Accept answers the fare change, which
        // is why both disappear in turn.
        list = await App.Tap("Refuse");
        Assert.DoesNotContain("Test Inviter", list);
        Assert.DoesNotContain("Fare modified by the driver", await App.Tap("Accept"));
        var rides = (await Control("rides")).EnumerateArray();
        // The accepted fare is checked on the server side: the ride's fare must now be 2500.
        Assert.Equal(2500, rides.Single(r => r.GetProperty("Ride").GetInt64() == ride.Id).GetProperty("Fare").GetDouble());
    });

    [Fact]
    public Task Incoming_fare_share_invitation_is_accepted() => Run(async () =>
    {
        var share = await Control($"fee-share?{Me}");
        var detail = await OpenPush("StartRideShare", "RideFeeSharingId", share.GetProperty("RideFeeSharingId").GetInt64());
        Assert.Contains("== IncomingRideShareDetailView", detail);
        Assert.Contains("Test Inviter", detail);
        // The amount is shown as a whole number followed by HUF, for example "800 HUF".
        Assert.Contains($"{share.GetProperty("Amount").GetInt32()} HUF", detail);
        Assert.Contains("== MainScreen", await App.Tap("Accept"));
        // Accepting makes the server print an AcceptRideShare push carrying the same sharing id.
        await ServerSays($"\"MessageType\":\"AcceptRideShare\",\"RideFeeSharingId\":\"{share.GetProperty("RideFeeSharingId").GetInt64()}\"");
    });

    [Fact]
    public Task Previous_rides_list_opens_a_ride_detail() => Run(async () =>
    {
        var ride = await PastRide();
        var list = await Menu("My rides");
        Assert.Contains("== PreviousRidesList", list);
        Assert.Contains($"{ride.Fare} HUF Budapest, Teréz körút 55 Budapest, Hősök tere 1", list);
        var detail = await RideDetail(ride.Serial);
        Assert.Contains("ABC-101", detail);
        Assert.Contains("Report lost luggage", detail);
        // A fresh card ride has no lost-luggage chat yet and no voucher line.
        Assert.DoesNotContain("Lost luggage chat", detail);
        Assert.DoesNotContain("Voucher:", detail);
        Assert.Contains("== PreviousRidesList", await App.Tap("Close"));

        // "Load more" tapped twice before the next page has come: that page is merged once.
        for (var i = 0; i < 10; i++) await PastRide();
        // Closing the list lets it reload with the ten new rides when reopened, so a second page
        // exists.
        await App.Back();
        await Menu("My rides");
        // The rides list is the top modal page, so its view model is read from there on the UI
        // thread.
        var rides = await App.RunOnUi(() => (PreviousRidesListViewModel)App.Window.Page.Navigation.ModalStack.Last().BindingContext);
        await App.RunOnUi(() => { rides.FetchMoreRidesCommand.Execute(null); rides.FetchMoreRidesCommand.Execute(null); return 0; });
        // Both fetches get two seconds to finish. More than ten rides proves a further page was
        // merged. Distinct serials prove it was merged only once.
        await App.WaitAsync(TimeSpan.FromSeconds(2));
        Assert.True(rides.PreviousRides.Count > 10);
        Assert.Equal(rides.PreviousRides.Count, rides.PreviousRides.DistinctBy(r => r.RideSerialNumber).Count());
    });

    [Fact]
    public Task Fare_is_shared_with_another_passenger() => Run(async () =>
    {
        var ride = await PastRide("voucher");
        await RideDetail(ride.Serial);
        var share = await App.Tap("Share payment");
        // The share screen opens split three ways and shows the floored third. Picking "1" shows
        // the floored half; for a fare of 3000 that is 1000, then 1500.
        Assert.Contains($"{Math.Floor(ride.Fare / 3)}", share);
        Assert.Contains($"{Math.Floor(ride.Fare / 2)}", await App.Pick(AppFixture.Number(share, "[picker]"), "1"));
        // Sharing without any phone number first shows a prompt about the phone number.
        Assert.Contains("Phone number", await App.Tap("Share fare"));
        await App.Tap("Ok");

        var row = await App.Tap("Add phone number");
        await App.Pick(AppFixture.Number(row, "(items: 36"), "36");
        await App.Type("Phone number", "301112233");
        // After Save, the new row shows the country code 36, a number and the phone, separated by
        // spaces.
        Assert.Matches(@" 36\s+\d+ 301112233", await App.Tap("Save"));
        await App.Tap("Share fare");
        Assert.Contains("The ride fee is shared", await App.WaitFor("== PreviousRideDetailView", AppFixture.Patience));
        // The invitation text uses the name entered during registration.
        Assert.Contains("Anna Kovacs would share a taxi fare with you.", fixture.ServerOutput);
    });

    [Fact]
    public Task Card_fare_is_disputed() => Run(async () =>
    {
        var ride = await PastRide();
        await RideDetail(ride.Serial);
        var form = await App.Tap("Modify fare");
        Assert.Contains("Fare missing", await App.Tap("Modify"));
        await App.Tap("Ok");
        // The entry's number is taken from the form before the dialogs opened and is reused for
        // each attempt.
        await App.Type(AppFixture.Number(form, "[entry]"), "-5");
        Assert.Contains("Invalid fare", await App.Tap("Modify"));
        await App.Tap("Ok");
        await App.Type(AppFixture.Number(form, "[entry]"), "1500");
        Assert.Contains("== PreviousRideDetailView", await App.Tap("Modify"));
        // The server logs the old fare and the disputed one, for example "2000 -> 1500".
        await ServerSays($"RIDE {ride.Id}: fare disputed, {ride.Fare} -> 1500");
    });

    [Fact]
    public Task Fare_of_a_cash_or_voucher_ride_cannot_be_disputed() => Run(async () =>
    {
        var cash = await PastRide("cash");
        await RideDetail(cash.Serial);
        // For a cash ride, Modify fare answers with a dialog at once and no form opens.
        Assert.Contains("Cash ride", await App.Tap("Modify fare"));
        Assert.Contains("== PreviousRideDetailView", await App.Tap("Ok"));

        // Homing between the two rides clears the first ride's detail page.
        await Home();
        var voucher = await PastRide("voucher");
        await RideDetail(voucher.Serial);
        var form = await App.Tap("Modify fare");
        await App.Type(AppFixture.Number(form, "[entry]"), "100");
        // For a voucher ride the form does open, but submitting it is refused with this message.
        Assert.Contains("Only card payments can be disputed.", await App.Tap("Modify"));
    });

    [Fact]
    public Task Invoice_details_are_filled_from_the_tax_number_and_saved() => Run(async () =>
    {
        var ride = await PastRide("cash");
        await RideDetail(ride.Serial);
        await App.Tap("Edit invoice details");
        await App.Type("company name", "Example Trading");
        await App.Type("tax number", "99999999-2-42");
        // With this tax number, the zip code stays empty after moving to City, and Save complains
        // about the zip code.
        Assert.Contains("Zip code: \"\"", await App.Tap("City"));
        Assert.Contains("Zip code", await App.Tap("Save"));
        await App.Tap("Ok");

        await App.Type("tax number", "12345678-2-42");
        var form = await App.Tap("City");
        // The second tax number fills zip code 1052 and the street address.
        Assert.Contains("Zip code: \"1052\"", form);
        Assert.Contains("Deák Ferenc tér 1", form);
        Assert.Contains("== PreviousRideDetailView", await App.Tap("Save"));
        await App.Tap("Close");
        // The detail is reopened so that the saved company name is read back rather than taken
        // from the open form.
        await App.Tap("Teréz körút");
        await App.WaitFor(ride.Serial, AppFixture.Patience);
        Assert.Contains("Example Trading", await App.Tap("Edit invoice details"));
    });

    [Fact]
    public Task Lost_luggage_case_is_opened_chatted_and_closed() => Run(async () =>
    {
        var ride = await PastRide();
        await RideDetail(ride.Serial);
        await App.Tap("Report lost luggage");
        var chat = await App.Tap("Open case");
        Assert.Contains("== LostLuggageChatView", chat);
        // A message that comes before the history is shown all the same.
        Assert.Equal(1, await App.RunOnUi(() =>
        {
            // A fresh view model has no history loaded yet. Adding one message must still list it,
            // so the count is 1 and not null.
            var early = new LostLuggageViewModel();
            early.AddChatMessageToDisplayedChatMessages(new ChatMessage { MessageId = -1, Text = "early" });
            return early.Messages?.Count;
        }));
        await App.Type(AppFixture.Number(chat, "[entry]"), "I left my umbrella");
        await App.Tap("Send");
        await ServerSays($"CHAT ride {ride.Id} customer -> driver: I left my umbrella");
        // The driver's reply comes through the control route and must appear as an item in the
        // open chat.
        await Control($"chat?ride={ride.Id}&text=Found%20it");
        Assert.Contains("[item] Found it", await App.WaitFor("Found it", AppFixture.Patience));

        await App.Tap("Close case");
        // The first Close case asks for confirmation, and the second, with the same label,
        // confirms it.
        var detail = await App.Tap("Close case");
        Assert.Contains("Report lost luggage", detail);
        await ServerSays($"RIDE {ride.Id}: lost luggage case");
        // Closing by the customer is logged with the ClosedSuccessfullyByCustomer state.
        Assert.Contains("closed (ClosedSuccessfullyByCustomer)", fixture.ServerOutput);
    });
}
