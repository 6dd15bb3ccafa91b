/*
 * Walks the main screen's ordering flow and its menu on the shared app, driving it by taps, typing
 * and back presses and reading text screen dumps for markers such as "[item] Normal taxi" or
 * "[tap] Deák Ferenc tér". Each test begins with StartAsync, which brings back the
 * address-selecting main screen with the pickup resolved from the device's location, and tests
 * that place an order cancel it before ending. The helpers build on each other: RouteToAsync picks
 * a destination, ToPaymentAsync routes to Nyugati and picks Normal taxi, ToCardAsync and
 * OrderByCashAsync continue from the payment step, and CancelOrderAsync undoes an order. The map
 * is moved and read directly on the UI thread, while server-side state (driver steps, a company
 * account, refused cards, new terms) is switched through /control routes.
 */
using Microsoft.Maui.Maps;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRenPelraNex.Host;
using MauiMap = Microsoft.Maui.Controls.Maps.Map;

namespace QuateRenPelraNex.Tests;

/// <summary>Ordering a ride on the main screen, and the menu: pickup, route, offers, extras, payment, order, tracker.</summary>
[Collection("app")]
public sealed class MainScreenTests(AppFixture fixture)
{
    /// <summary>
    /// Shorthand for the app session the fixture shares with the other job tests.
    /// </summary>
    HostSession App => fixture.App;
    static readonly TimeSpan Patience = AppFixture.Patience;

    [Fact]
    public async Task Menu_opens_and_each_item_reaches_its_screen()
    {
        await StartAsync();
        // Each pair is a menu label and the view it must open; the profile entry is reached by the
        // registered name.
        foreach (var (item, screen) in new[] { ("Settings", "SettingsView"), ("Finances", "FinancesView"), ("Favourite places", "FavouriteAddressManagerView"),
            ("My rides", "PreviousRidesList"), ("Promotions", "PromotionsView"), ("Invite friends", "PromotionShareCodeView"), ("Help", "HelpView"), ("Anna Kovacs", "ProfilePageView") })
        {
            await App.Tap("Menu");
            await App.WaitFor("MainScreenViewMenu", Patience);
            await App.Tap(item);
            await App.WaitFor(screen, Patience);
            // Two back presses leave the opened screen and then the menu, so the next item starts
            // from the main screen.
            await App.Back();
            await App.Back();
        }
        await App.Tap("Menu");
        // Log out is only asked about and then cancelled, so the registered session stays for the
        // other tests.
        await App.Tap("Log out");
        await App.WaitFor("Do you want to log out?", Patience);
        await App.Tap("Cancel");
        await App.Back();
        await App.WaitFor("== MainScreenViewContent", Patience);
    }

    [Fact]
    public async Task Pickup_follows_the_location_and_the_map()
    {
        await StartAsync();
        // Free-driver pins arrive asynchronously, so their count is polled every 200 ms until any
        // show or Patience runs out; the assertion then reports a timeout.
        for (var until = DateTime.UtcNow + Patience; await FreeTaxiPinsAsync() == 0 && DateTime.UtcNow < until; )
            await Task.Delay(200);
        Assert.NotEqual(0, await FreeTaxiPinsAsync());
        // Moving the map to these coordinates must turn the pickup into Nyugati pályaudvar.
        await DragMapTo(47.5105, 19.0566);
        await App.WaitFor("Nyugati pályaudvar", Patience);
        // These coordinates lie outside the service area and must raise that warning.
        await DragMapTo(46.9, 17.9);
        await App.WaitFor("outside our service area", Patience);
        // Picking the pickup by search afterwards must restore Deák Ferenc tér and clear the
        // warning.
        await App.Tap("pickuploc.png");
        await App.Type("Pickup address", "Deák");
        await App.WaitFor("Deák Ferenc tér 1, Budapest", Patience);
        await App.Tap("Deák Ferenc tér 1, Budapest");
        await App.WaitFor("Pickup address: \"Deák Ferenc tér\"", Patience);
        await App.Back();
        var screen = await App.WaitFor("[tap] Deák Ferenc tér", Patience);
        Assert.Contains("== MainScreenViewContent", screen);
        Assert.DoesNotContain("outside our service area", screen);
    }

    [Fact]
    public async Task A_place_with_points_of_interest_asks_which_one()
    {
        await StartAsync();
        // This spot must offer a choice of points of interest; Terminal 2B becomes the pickup once
        // tapped.
        await DragMapTo(47.4369, 19.2556);
        await App.WaitFor("Terminal 2B", Patience);
        await App.Tap("Terminal 2B");
        await App.WaitFor("[tap] Terminal 2B", Patience);
        // The map is moved back so the pickup returns to Deák Ferenc tér for later tests.
        await DragMapTo(47.4979, 19.0540);
        await App.WaitFor("Deák Ferenc tér", Patience);
    }

    [Fact]
    public async Task Route_planner_sets_the_destination_from_a_suggestion()
    {
        await StartAsync();
        await App.Tap("dropofficon1.png");
        await App.Type("Destination", "Keleti");
        await App.WaitFor("Kerepesi út 2", Patience);
        // Clearing the field must clear the suggestions; absence cannot be waited for, so a fixed
        // second passes before the check.
        await App.Type("Destination", "");
        await App.WaitAsync(TimeSpan.FromSeconds(1));
        Assert.DoesNotContain("Kerepesi út 2", await App.Show());
        await App.Type("Destination", "Keleti");
        await App.WaitFor("Kerepesi út 2", Patience);
        await App.Back();
        await App.WaitFor("[tap] Deák Ferenc tér", Patience);
        var screen = await RouteToAsync("nyugati", "Teréz körút 55");
        // The route summary must show the pickup and destination names side by side.
        Assert.Contains("Deák Ferenc tér Nyugati pályaudvar", screen);
        await App.Tap("closeicon.png");
        // Closing the route must drop Nyugati from the main screen.
        Assert.DoesNotContain("Nyugati", await App.WaitFor("[tap] Deák Ferenc tér", Patience));
    }

    [Fact]
    public async Task A_last_address_picked_in_the_route_planner_becomes_the_destination()
    {
        await StartAsync();
        // Ordering to Teréz körút 55 and cancelling leaves it as a last address, which the planner
        // must then offer without any typing.
        await OrderByCashAsync();
        await CancelOrderAsync();
        await StartAsync();
        await App.Tap("dropofficon1.png");
        await App.WaitFor("Teréz körút 55", Patience);
        await App.Tap("Teréz körút 55");
        // Tapping it must set Nyugati pályaudvar as destination and bring up the offers.
        Assert.Contains("Nyugati pályaudvar", await App.WaitFor("[item] Normal taxi", Patience));
        await App.Tap("closeicon.png");
    }

    [Fact]
    public async Task Offers_are_listed_and_a_car_type_leads_to_payment()
    {
        await StartAsync();
        var screen = await RouteToAsync("Keleti", "Kerepesi út 2");
        Assert.Contains("[item] Estate car", screen);
        Assert.Contains("[item] Premium", screen);
        await App.Tap("Premium");
        // A fixed two-second pause separates choosing the car type from Continue.
        await Task.Delay(2000);
        await App.Tap("Continue");
        screen = await App.WaitFor("Order taxi", Patience);
        Assert.Contains("[item] Cash", screen);
        // Back on the payment step must return to the offer list with Premium.
        await App.Tap("Back");
        await App.WaitFor("[item] Premium", Patience);
        await App.Tap("closeicon.png");
    }

    [Fact]
    public async Task Too_close_addresses_get_no_offer()
    {
        await StartAsync();
        // Pickup is put at Deák Ferenc tér, then the destination set to the same place must draw
        // the "too close" message and no offers.
        await DragMapTo(47.4979, 19.0540);
        await App.WaitAsync(TimeSpan.FromSeconds(3));
        await App.Tap("dropofficon1.png");
        await App.Type("Destination", "Deák");
        await App.WaitFor("Deák Ferenc tér 1, Budapest", Patience);
        await App.Tap("Deák Ferenc tér 1, Budapest");
        await App.WaitFor("too close", Patience);
        await App.Tap("Ok");
        Assert.DoesNotContain("[item] Normal taxi", await App.Show());
        // The destination is cleared again so later tests start without it.
        await App.Tap("dropofficon1.png");
        await App.Type("Destination", "");
        await App.Back();
        await App.WaitFor("[tap] Deák Ferenc tér", Patience);
    }

    [Fact]
    public async Task Extras_and_note_change_the_offer_request()
    {
        await StartAsync();
        await RouteToAsync("Hősök", "Hősök tere 1");
        await App.Tap("Extras and note to driver");
        var screen = await App.WaitFor("Write a note", Patience);
        // The checkbox has no label, so its line number is looked up; the summary awaited below
        // shows it as Pet allowed.
        await App.Tap(AppFixture.Number(screen, "[check]"));
        await App.Type("Write a note", "Two suitcases");
        await App.Tap("Done");
        await App.WaitFor("Extras: Pet allowed Note: Two suitcases", Patience);
        await App.WaitFor("[item] Normal taxi", Patience);
        await App.Tap("Extras: Pet allowed");
        // The same checkbox is tapped again and the note cleared, so the summary returns to its
        // default label.
        await App.Tap(AppFixture.Number(await App.WaitFor("Write a note", Patience), "[check]"));
        await App.Type("Write a note", "");
        await App.Tap("Done");
        await App.WaitFor("Extras and note to driver", Patience);
        await App.Tap("closeicon.png");
    }

    [Fact]
    public async Task Company_payment_asks_for_a_cost_centre()
    {
        await StartAsync();
        // The phone is URL-encoded with its +36 prefix; the server then gives this customer the
        // company card B2B-CARD-1001.
        using (var http = new HttpClient()) await http.GetStringAsync($"{fixture.ServerUrl}/control/b2b?phone=%2B36{fixture.Phone}");
        await App.Tap("Menu");
        await App.Tap("Finances");
        await App.WaitFor("B2B-CARD-1001", Patience);
        await App.Back();
        await App.Back();
        await ToPaymentAsync();
        await App.Tap("B2B-CARD-1001");
        await App.WaitFor("CostCenterChooserView", Patience);
        await App.Tap("Sales");
        // Choosing the card must ask for a cost centre before returning to the order step.
        await App.Tap("Finish");
        var screen = await App.WaitFor("Order taxi", Patience);
        // The payment line must name the chosen mode after its line number; switching to Cash must
        // update it.
        Assert.Matches(@"Payment mode\s+\d+ B2B-CARD-1001", screen);
        await App.Tap("Cash");
        Assert.Matches(@"Payment mode\s+\d+ Cash", await App.Show());
        await App.Tap("Back");
        await App.Tap("closeicon.png");
    }

    [Fact]
    public async Task A_voucher_chosen_by_hand_with_a_card_lowers_the_charged_fare()
    {
        await StartAsync();
        await App.Tap("Menu");
        await App.Tap("Promotions");
        // Types into the field shown by its placeholder code.
        await App.Type("AABBCC12345", "WELCOME");
        await App.Tap("Use promotion code");
        // Waits until WELCOME appears at least twice on screen (three parts after splitting),
        // giving up after Patience.
        for (var until = DateTime.UtcNow + Patience; (await App.Show()).Split("WELCOME").Length < 3 && DateTime.UtcNow < until;)
            await Task.Delay(200);
        await App.Back();
        await App.Tap("Finances");
        await App.WaitFor("FinancesView", Patience);
        await App.Back();
        await App.Back();
        await ToPaymentAsync();
        await App.Tap("Cash");
        // With Cash chosen, picking a voucher must be refused with a message.
        Assert.Contains("Vouchers go with card payment", await App.Tap("Choose voucher"));
        await App.Tap("OK");
        await ToCardAsync();
        await App.Tap("Choose voucher");
        await App.Tap(AppFixture.Number(await App.WaitFor("WELCOME", Patience), "WELCOME"));
        await App.WaitFor("Order taxi", Patience);
        await App.Tap("Order taxi");
        await App.WaitFor("Searching for a driver", Patience);
        // The id and the estimated fare of the newest order are read from the server output.
        var order = System.Text.RegularExpressions.Regex.Matches(fixture.ServerOutput, @"RIDE (\d+) ordered by customer \d+: .*, about (\d+) HUF").Last();
        foreach (var step in new[] { "assign", "arrive", "pickup", "finish" })
            await Control($"{step}?ride={order.Groups[1].Value}");
        await App.WaitFor("== RatingPopup", Patience);
        // The finished fare must be the estimate less 1000 HUF.
        Assert.Contains($"RIDE {order.Groups[1].Value} finished: {int.Parse(order.Groups[2].Value) - 1000} HUF", fixture.ServerOutput);
        await App.Tap("OK");
    }

    [Fact]
    public async Task Order_is_placed_and_the_tracker_searches_for_a_driver()
    {
        await StartAsync();
        await OrderByCashAsync();
        Assert.Matches(@"RIDE \d+ ordered by customer \d+: Deák Ferenc tér -> Nyugati pályaudvar", fixture.ServerOutput);
        await CancelOrderAsync();
    }

    [Fact]
    public async Task A_refused_card_offers_the_payment_modes_again_and_the_order_goes_on_with_the_chosen_one()
    {
        await StartAsync();
        await ToPaymentAsync();
        await ToCardAsync();
        // The server refuses cards until the switch is reset in finally, so other tests are not
        // left with failing cards.
        await Control("card-fails?value=true");
        try
        {
            await App.Tap("Order taxi");
            var popup = await App.WaitFor("== PaymentModeReviewDialogPopup", Patience);
            // The review popup must still list the masked card beside the other modes.
            Assert.Contains("****", popup);
            await App.Tap(AppFixture.Number(popup, "[tap] Cash"));
            await App.Tap("Select");
            await App.WaitFor("Searching for a driver", Patience);
            Assert.Matches(@"RIDE \d+ ordered by customer \d+: Deák Ferenc tér -> Nyugati pályaudvar", fixture.ServerOutput);
        }
        finally
        {
            await Control("card-fails?value=false");
        }
        await CancelOrderAsync();
    }

    [Fact]
    public async Task Back_key_steps_back_through_the_order_and_asks_before_leaving()
    {
        await StartAsync();
        await ToPaymentAsync();
        await App.Back();
        await App.WaitFor("[item] Normal taxi", Patience);
        await App.Back();
        await App.WaitFor("[tap] Deák Ferenc tér", Patience);
        // Back on the plain main screen asks whether to close the app; Stay must keep it on the
        // main screen.
        Assert.Contains("Do you want to close the app?", await App.Back());
        await App.Tap("Stay");
        Assert.Contains("== MainScreenViewContent", await App.Show());
    }

    [Fact]
    public async Task New_terms_must_be_accepted_before_ordering()
    {
        await StartAsync();
        // New terms on the server must divert the first order attempt to the terms view instead of
        // placing it.
        await Control("terms");
        await ToPaymentAsync();
        await App.Tap("Cash");
        await App.Tap("Order taxi");
        await App.WaitFor("TermsAndConditionsView", Patience);
        await App.Tap("I accept the terms and conditions");
        await App.WaitFor("Order taxi", Patience);
        // Accepting the terms alone must not place the order; the second tap does.
        Assert.DoesNotContain("Searching for a driver", await App.Show());
        await App.Tap("Order taxi");
        await App.WaitFor("Searching for a driver", Patience);
        await CancelOrderAsync();
    }

    /// <summary>The main screen in address selecting mode, the pickup found from the device's location.</summary>
    async Task StartAsync()
    {
        // If the fixture left the menu open, one back press closes it; then up to four Back
        // buttons are tapped to leave any order step.
        if ((await fixture.ToMainScreenAsync()).Contains("MainScreenViewMenu")) await App.Back();
        for (var i = 0; i < 4 && (await App.Show()).Contains("[button] Back"); i++)
            await App.Tap("Back");
        // The pickup found from the location marks the starting state.
        await App.WaitFor("[tap] Deák Ferenc tér", Patience);
    }

    async Task<string> RouteToAsync(string search, string suggestion)
    {
        await App.Tap("dropofficon1.png");
        await App.Type("Destination", search);
        await App.WaitFor(suggestion, Patience);
        await App.Tap(suggestion);
        return await App.WaitFor("[item] Normal taxi", Patience);
    }

    /// <summary>On the payment step: the customer's bank card (registered on Finances first when there is none) is chosen.</summary>
    async Task ToCardAsync()
    {
        // "****" marks a stored bank card; without one, the card is registered from Finances and
        // the payment step rebuilt.
        if (!(await App.Show()).Contains("****"))
        {
            await App.Tap("Back");
            await App.Tap("closeicon.png");
            await App.Tap("Menu");
            await App.Tap("Finances");
            await App.Tap("Add new card");
            await App.WaitFor("SimplePayCardAddView", Patience);
            await App.Tap("Register test card");
            // After registering the test card the app is back on the menu.
            await App.WaitFor("MainScreenViewMenu", Patience);
            await App.Back();
            await ToPaymentAsync();
        }
        // The card row is tapped by its line number.
        await App.Tap(AppFixture.Number(await App.Show(), "****"));
    }

    async Task OrderByCashAsync()
    {
        await ToPaymentAsync();
        await App.Tap("Cash");
        await App.Tap("Order taxi");
        await App.WaitFor("Searching for a driver", Patience);
    }

    async Task CancelOrderAsync()
    {
        await App.Tap("Cancel order");
        await App.Tap("Yes, cancel");
        await App.WaitFor("== MainScreenViewContent", Patience);
    }

    async Task ToPaymentAsync()
    {
        await RouteToAsync("Nyugati", "Teréz körút 55");
        await App.Tap("Normal taxi");
        await Task.Delay(2000);
        await App.Tap("Continue");
        await App.WaitFor("Order taxi", Patience);
    }

    /// <summary>The user drags the map; the map reports its new region as the renderer would.</summary>
    Task DragMapTo(double latitude, double longitude) => App.RunOnUi(() =>
    {
        // The first map in the visual tree moves to a 500 m region around the point, which the app
        // handles as a user drag.
        App.Window.Page.GetVisualTreeDescendants().OfType<MauiMap>().First()
            .MoveToRegion(MapSpan.FromCenterAndRadius(new Location(latitude, longitude), Distance.FromMeters(500)));
        return Task.CompletedTask;
    });

    /// <summary>The free taxis drawn on the main screen's map.</summary>
    Task<int> FreeTaxiPinsAsync() => App.RunOnUi(() => App.Window.Page.GetVisualTreeDescendants().OfType<MauiMap>().First()
        .Pins.OfType<PassengerAppMapPin>().Count(pin => pin.PinType == CommonMobileEnumValues.MapPinType.FreeDriver));

    async Task Control(string route)
    {
        // A fresh client for each call, disposed when the request finishes; a non-success status
        // throws and fails the test.
        using var http = new HttpClient();
        await http.GetStringAsync($"{fixture.ServerUrl}/control/{route}");
    }
}
