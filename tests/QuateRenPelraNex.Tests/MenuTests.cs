/*
 * Drives the app's menu screens through a shared host session and checks what each screen shows,
 * stores or reports. Tests open their screen through OpenAsync, which first returns to the main
 * screen. They then act with taps and typed text and read the screen as a text dump whose lines
 * start with a number that Tap also accepts; After, Line and Nth find those numbers.
 * WaitUntilAsync polls the dump until a condition holds, and some tests switch server behaviour
 * through its /control URLs. Tests in the "app" collection share one fixture, so some undo what
 * they change, and DisposeAsync returns to the main screen.
 */
using System.Text.RegularExpressions;
using QuateRenPelraNex.Host;

namespace QuateRenPelraNex.Tests;

/// <summary>The screens of the flyout menu, each opened from the main screen's menu.</summary>
[Collection("app")]
public sealed class MenuTests(AppFixture fixture) : IAsyncLifetime
{
    /// <summary>
    /// Timeout used by the App.WaitFor calls and by WaitUntilAsync.
    /// </summary>
    static readonly TimeSpan Patience = AppFixture.Patience;
    HostSession App => fixture.App;

    public Task InitializeAsync() => Task.CompletedTask;

    /// <summary>
    /// Runs after each test, so the next one starts from the main screen even if this one failed
    /// midway.
    /// </summary>
    public Task DisposeAsync() => fixture.ToMainScreenAsync();

    [Fact]
    public async Task Finances_make_a_card_the_default_and_delete_a_card()
    {
        var screen = await OpenAsync("Finances", "FinancesView");
        // A card must exist to be made default, so one is registered only when no masked card
        // number is listed.
        if (!screen.Contains("**** ****")) screen = await RegisterCardAsync();
        // The tappable element after the Default label opens a popup listing the cards, and the
        // first line with "(****" is picked there.
        await App.Tap(After(screen, "Default", "[tap]"));
        await App.WaitFor("DynamicPopup", Patience);
        await App.Tap("(****");
        // Done once Finances is back and the element after Default shows a masked number, so a
        // card is now the default.
        screen = await WaitUntilAsync(s => s.Contains("FinancesView") && Line(s, After(s, "Default", "[tap]")).Contains("****"));
        // Cards are counted by their Delete buttons, one per line. The first Delete opens a
        // confirmation, and that dialog's own Delete button is tapped next.
        var cards = Count(screen, "[button] Delete");
        await App.Tap("Delete");
        await App.WaitFor("Delete payment mode", Patience);
        await App.Tap("Delete");
        // WaitUntilAsync returns the last screen even on timeout, so the assertion fails if the
        // card stays. For example, 3 buttons before must become 2.
        screen = await WaitUntilAsync(s => Count(s, "[button] Delete") == cards - 1);
        Assert.Equal(cards - 1, Count(screen, "[button] Delete"));
    }

    [Fact]
    public async Task A_bank_card_registers_through_the_payment_page()
    {
        // Counting before registering keeps the check independent of cards left by earlier tests.
        var cards = Count(await OpenAsync("Finances", "FinancesView"), "[button] Delete");
        var screen = await RegisterCardAsync();
        Assert.Equal(cards + 1, Count(screen, "[button] Delete"));
    }

    [Fact]
    public async Task A_failed_card_registration_is_reported_and_adds_no_card()
    {
        var cards = Count(await OpenAsync("Finances", "FinancesView"), "[button] Delete");
        using var http = new HttpClient();
        // Makes the server fail card registrations. The finally block turns this off again, so a
        // failed assertion cannot leave later tests in the shared collection with failing
        // registrations.
        await http.GetStringAsync(fixture.ServerUrl + "/control/card-fails?value=true");
        try
        {
            await App.Tap("Add new card");
            await App.WaitFor("SimplePayCardAddView", Patience);
            await App.Tap("Register test card");
            // The failure dialog must carry a reference number.
            Assert.Contains("Reference number", await App.WaitFor("Card registration failed", Patience));
        }
        finally
        {
            await http.GetStringAsync(fixture.ServerUrl + "/control/card-fails?value=false");
        }
        // Closing the dialog must return to Finances with as many Delete buttons as before.
        await App.Tap("Ok");
        Assert.Equal(cards, Count(await App.WaitFor("FinancesView", Patience), "[button] Delete"));
    }

    [Fact]
    public async Task Billing_data_and_card_name_are_saved()
    {
        var screen = await OpenAsync("Finances", "FinancesView");
        // Makes sure a card is listed before its editor is opened.
        if (!screen.Contains("**** ****")) await RegisterCardAsync();
        await App.Tap("Edit");
        await App.WaitFor("EditPaymentModeView", Patience);
        // Type finds a field by its label or placeholder text; these calls fill the card's billing
        // data.
        await App.Type("company name", "Acme Ltd.");
        await App.Type("Zip code", "1052");
        await App.Type("City", "Budapest");
        await App.Type("Street", "Váci utca 1");
        await App.Type("tax number", "87654321-1-42");
        await App.Tap("Save");
        await App.WaitFor("FinancesView", Patience);
        await App.Tap("Edit");
        // Reopening the editor and waiting for the typed company name and street shows the data
        // was stored, not just kept on screen.
        await WaitUntilAsync(s => s.Contains("Acme Ltd.") && s.Contains("Váci utca 1"));
        // The card name is saved in a second round and must then appear in the Finances list.
        await App.Type("Name of the card", "Work card");
        await App.Tap("Save");
        Assert.Contains("Work card", await WaitUntilAsync(s => s.Contains("FinancesView") && s.Contains("Work card")));
    }

    [Fact]
    public async Task An_incomplete_billing_address_is_refused()
    {
        var screen = await OpenAsync("Finances", "FinancesView");
        if (!screen.Contains("**** ****")) await RegisterCardAsync();
        await App.Tap("Edit");
        await App.WaitFor("EditPaymentModeView", Patience);
        await App.Type("company name", "Acme Ltd.");
        // Clearing the city leaves the address incomplete, so Save must raise a validation dialog.
        await App.Type("City", "");
        await App.Tap("Save");
        await App.WaitFor("Validation error", Patience);
        await App.Tap("Ok");
        // After the dialog is dismissed, the editor stays open instead of returning to Finances.
        Assert.Contains("EditPaymentModeView", await App.Show());
    }

    [Fact]
    public async Task A_company_code_is_added_as_a_payment_option_and_deleted()
    {
        await OpenAsync("Finances", "FinancesView");
        await App.Tap("Add company code");
        await App.WaitFor("EditB2BPaymentModeView", Patience);
        // The account ID is the required field; the optional name is what the list shows and what
        // the deletion step anchors on.
        await App.Type("Company account ID", "COMPANY-42");
        await App.Type("Name (optional)", "Office");
        await App.Tap("Save");
        var screen = await WaitUntilAsync(s => s.Contains("FinancesView") && s.Contains("Office"));
        // Uses the Delete button after the Office line, so the company entry is deleted and not an
        // earlier card.
        await App.Tap(After(screen, "Office", "[button] Delete"));
        await App.WaitFor("Delete payment mode", Patience);
        await App.Tap("Delete");
        // Waits until no line mentions Office any more.
        Assert.DoesNotContain("Office", await WaitUntilAsync(s => !s.Contains("Office")));
    }

    [Fact]
    public async Task A_company_code_is_required_and_the_company_card_can_be_named_and_unnamed()
    {
        await OpenAsync("Finances", "FinancesView");
        await App.Tap("Add company code");
        await App.WaitFor("EditB2BPaymentModeView", Patience);
        // Saving with an empty account ID must name that field in the validation dialog.
        await App.Tap("Save");
        Assert.Contains("Company account ID", await App.WaitFor("Validation error", Patience));
        await App.Tap("Ok");
        // Leaves the unsaved editor with Back and confirms with Yes before the company card is set
        // up.
        await App.Back();
        await App.Tap("Yes");
        var screen = await OpenCompanyCardAsync();
        // Edits the server-issued company card, found through its B2B-CARD line; its editor shows
        // the partner company's name.
        await App.Tap(After(screen, "B2B-CARD", "[button] Edit"));
        Assert.Contains("Example Partner Ltd.", await App.WaitFor("EditB2BPaymentModeView", Patience));
        await App.Type("Name (optional)", "Company card");
        await App.Tap("Save");
        screen = await WaitUntilAsync(s => s.Contains("FinancesView") && s.Contains("Company card"));
        await App.Tap(After(screen, "Company card", "[button] Edit"));
        await App.WaitFor("EditB2BPaymentModeView", Patience);
        // Clearing the optional name makes the list show the card's ID, B2B-CARD-1001, again.
        await App.Type("Name (optional)", "");
        await App.Tap("Save");
        Assert.Contains("B2B-CARD-1001", await WaitUntilAsync(s => s.Contains("FinancesView") && s.Contains("B2B-CARD-1001")));
    }

    [Fact]
    public async Task A_promotion_code_adds_a_voucher()
    {
        await OpenAsync("Promotions", "PromotionsView");
        await App.Type("AABBCC12345", "TAXI500");
        await App.Tap("Use promotion code");
        // Waits until two screen lines contain the code, then checks that the screen shows
        // Available.
        var screen = await WaitUntilAsync(s => Count(s, "TAXI500") == 2);
        Assert.Contains("Available", screen);
    }

    [Fact]
    public async Task A_blank_or_unknown_promotion_code_is_refused()
    {
        await OpenAsync("Promotions", "PromotionsView");
        // Submitting with the field still empty gives the Invalid code dialog; an unknown code
        // afterwards gives a different message.
        await App.Tap("Use promotion code");
        Assert.Contains("This promotion code is not valid.", await App.WaitFor("Invalid code", Patience));
        await App.Tap("OK");
        await App.Type("AABBCC12345", "NOPE");
        await App.Tap("Use promotion code");
        await App.WaitFor("Unknown promotion code.", Patience);
    }

    [Fact]
    public async Task The_invitation_goes_to_the_share_sheet()
    {
        var screen = await OpenAsync("Invite friends", "PromotionShareCodeView");
        // The invitation code is the last word of the line that AppFixture.Number finds for
        // FRIEND.
        var code = Line(screen, AppFixture.Number(screen, "FRIEND")).Split(' ').Last();
        await App.Tap("Share");
        // App.Events holds entries tagged in brackets; a [share] entry must contain the code.
        Assert.Contains(App.Events, e => e.StartsWith("[share]") && e.Contains(code));
    }

    [Fact]
    public async Task A_favourite_place_is_added_renamed_and_deleted()
    {
        await OpenAsync("Favourite places", "FavouriteAddressManagerView");
        await App.Tap("Add new place");
        var screen = await App.WaitFor("FavouritePlaceEditorView", Patience);
        await App.Type("e.g. Gym", "Gym");
        // The first BoxView on the editor serves as the address field; PickAddressAsync searches
        // Hősök and picks the "tere 1" suggestion.
        await PickAddressAsync(AppFixture.Number(screen, "BoxView"), "Hősök", "tere 1");
        await App.Tap("Save");
        screen = await WaitUntilAsync(s => s.Contains("FavouriteAddressManagerView") && s.Contains("Gym"));
        // The chosen suggestion must appear as the place's address in the list.
        Assert.Contains("Hősök tere 1", screen);
        // Edit is found after the Gym line here and after the Gym 2 line later, so each step
        // targets this place.
        await App.Tap(After(screen, "Gym", "[button] Edit"));
        await App.WaitFor("FavouritePlaceEditorView", Patience);
        await App.Type("e.g. Gym", "Gym 2");
        await App.Tap("Save");
        screen = await WaitUntilAsync(s => s.Contains("FavouriteAddressManagerView") && s.Contains("Gym 2"));
        await App.Tap(After(screen, "Gym 2", "[button] Edit"));
        await App.WaitFor("FavouritePlaceEditorView", Patience);
        await App.Tap("Delete");
        await App.WaitFor("Delete place", Patience);
        await App.Tap("Delete");
        // Waits for the manager with no Gym line at all, which also proves Gym 2 is gone.
        Assert.DoesNotContain("Gym", await WaitUntilAsync(s => s.Contains("FavouriteAddressManagerView") && !s.Contains("Gym")));
    }

    [Fact]
    public async Task A_favourite_place_needs_a_name_and_an_address()
    {
        await OpenAsync("Favourite places", "FavouriteAddressManagerView");
        await App.Tap("Add new place");
        await App.WaitFor("FavouritePlaceEditorView", Patience);
        // An empty editor fails on the name first. With a name but no address, a second message
        // appears.
        await App.Tap("Save");
        Assert.Contains("'Name'", await App.WaitFor("Validation error", Patience));
        await App.Tap("Ok");
        await App.Type("e.g. Gym", "Gym");
        await App.Tap("Save");
        await App.WaitFor("Please select an address.", Patience);
    }

    [Fact]
    public async Task A_preorder_paid_by_card_is_created_listed_and_deleted()
    {
        // Sets up the company card with a bank card registered, so a card can be chosen as payment
        // mode.
        var screen = await OpenPreorderEditorAsync(withCard: true);
        // The date picker is read on the UI thread from the top modal page. Single requires
        // exactly one DatePicker there, and each .Value requires that date to be set.
        var (date, earliest, latest) = await App.RunOnUi(() =>
        {
            var picker = App.Window.Page.Navigation.ModalStack.Last().GetVisualTreeDescendants().OfType<DatePicker>().Single();
            return (picker.Date.Value, picker.MinimumDate.Value, picker.MaximumDate.Value);
        });
        // The earliest date may be yesterday, today or tomorrow. The preset date must lie inside
        // the allowed range, and that range must reach past today.
        Assert.InRange(earliest, DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1));
        Assert.InRange(date, earliest, latest);
        Assert.True(latest > DateTime.Today);
        await PickAddressAsync(AppFixture.Number(screen, "BoxView"), "Nyugati", "Teréz körút");
        // The screen is read again because the first pick changed it; the second BoxView is the
        // destination field.
        await PickAddressAsync(Nth(await App.Show(), "BoxView", 2), "Keleti", "Kerepesi út");
        // The tappable element after Payment mode opens the list of payment options.
        await App.Tap(After(await App.Show(), "Payment mode", "[tap]"));
        // The first option with a masked number is tapped by its line number, which is the first
        // word of the line.
        var card = Lines(await App.WaitFor("(****", Patience)).First(l => l.Contains("(****"));
        await App.Tap(card.Split(' ')[0]);
        await App.Tap("Save");
        // Saving may first ask for a cost centre. When it does, Sales is chosen and the chooser
        // finished; otherwise the list comes straight away.
        screen = await WaitUntilAsync(s => s.Contains("CostCenterChooserView") || s.Contains("PreorderListView"));
        if (screen.Contains("CostCenterChooserView"))
        {
            await App.Tap("Sales");
            await App.Tap("Finish");
        }
        screen = await WaitUntilAsync(s => s.Contains("PreorderListView") && s.Contains("Teréz körút 55"));
        Assert.Contains("Kerepesi út 2", screen);
        // Cuts the card's label out of the option line, from the word after the first ']' up to "
        // (****". For "17 [tap] Visa (**** 1234)", ']' is at 7 and the next space at 8, so the
        // slice 9..13 gives "Visa".
        Assert.Contains(card[(card.IndexOf(' ', card.IndexOf(']')) + 1)..card.IndexOf(" (****")], screen);
        Assert.DoesNotContain("Unknown payment mode", screen);
        // Deleting the preorder must end on the empty-list message.
        await App.Tap("Delete");
        await App.WaitFor("Delete preorder", Patience);
        await App.Tap("Delete");
        await App.WaitFor("You have no preorders.", Patience);
    }

    [Fact]
    public async Task A_preorder_needs_a_pickup_address()
    {
        // Saving a new preorder with no addresses must be refused.
        await OpenPreorderEditorAsync();
        await App.Tap("Save");
        await App.WaitFor("Please set the pickup address.", Patience);
    }

    /// <summary>From the company card's page back to the menu, then Preorders and a new one.</summary>
    async Task<string> OpenPreorderEditorAsync(bool withCard = false)
    {
        // The company card is set up in every case; a bank card is registered only when asked for
        // and none is listed. Back then returns from Finances to the menu, which must offer
        // Preorders.
        if (!(await OpenCompanyCardAsync()).Contains("**** ****") && withCard) await RegisterCardAsync();
        await App.Back();
        await App.WaitFor("Preorders", Patience);
        await App.Tap("Preorders");
        await App.WaitFor("PreorderListView", Patience);
        await App.Tap("New preorder");
        return await App.WaitFor("PreorderEditorView", Patience);
    }

    [Fact]
    public async Task Profile_photo_name_and_the_delete_confirmation()
    {
        var screen = await OpenAsync("Kovacs", "ProfilePageView");
        await App.Tap(After(screen, "Personal information", "[tap]"));
        await App.WaitFor("ProfilePhotoDialogPopup", Patience);
        await App.Tap("Choose from Gallery");
        // The condition ignores the screen and waits for the server output to mention a profile
        // image; the gallery event is checked next.
        await WaitUntilAsync(_ => fixture.ServerOutput.Contains("profile image"));
        Assert.Contains(App.Events, e => e.StartsWith("[gallery]"));
        // Cancel in the delete confirmation must return to the profile.
        await App.Tap("Delete profile");
        await App.WaitFor("Do you want to delete your profile?", Patience);
        await App.Tap("Cancel");
        await App.WaitFor("ProfilePageView", Patience);
        // Leaving with Back keeps the new first name, and the menu header shows it with the
        // surname. The name is then changed to Anna the same way.
        await App.Type("First name", "Annie");
        await App.Back();
        Assert.Contains("Annie Kovacs", await App.WaitFor("MainScreenViewMenu", Patience));
        await App.Tap("Kovacs");
        await App.WaitFor("ProfilePageView", Patience);
        await App.Type("First name", "Anna");
        await App.Back();
        await App.WaitFor("Anna Kovacs", Patience);
    }

    [Fact]
    public async Task Deleting_the_profile_on_a_phone_of_its_own_removes_the_customer()
    {
        // A separate host on a new phone number registers its own customer, so deleting it leaves
        // the shared fixture's customer alone.
        var phone = HostProcess.NewPhone();
        await using var host = await HostProcess.Registered(fixture, fixture.ServerUrl, phone, HostProcess.Folder());
        await host.Run("tap Menu");
        await host.Run("tap Kovacs");
        await host.WaitFor("== ProfilePageView");
        await host.Run("tap Delete profile");
        await host.WaitFor("Do you want to delete your profile?");
        await host.Run("tap Delete");
        await host.WaitFor("== RegistrationView");
        // Takes the customer ID from this phone's registration line in the server output, then
        // expects the matching deletion line. For example, "Customer 12 (+36…) registered" gives
        // 12.
        var id = Regex.Match(fixture.ServerOutput, $@"Customer (\d+) \(\+36{phone}\) registered").Groups[1].Value;
        Assert.Contains($"Customer {id} deleted", fixture.ServerOutput);
    }

    [Fact]
    public async Task A_name_with_digits_is_refused_and_the_profile_stays_open()
    {
        await OpenAsync("Kovacs", "ProfilePageView");
        // Back triggers validation. The message must say the name does not fit, and the profile
        // must stay open.
        await App.Type("Last name", "Kovacs2");
        await App.Back();
        Assert.Contains("does not fit", await App.WaitFor("Validation error", Patience));
        await App.Tap("Ok");
        // Restores the surname, since other tests open the profile through the Kovacs menu item.
        await App.Type("Last name", "Kovacs");
        Assert.Contains("ProfilePageView", await App.Show());
    }

    [Fact]
    public async Task Help_dials_mails_and_opens_the_terms()
    {
        await OpenAsync("Help", "HelpView");
        // Events may hold entries from earlier tests, so only those added after this point are
        // checked.
        var before = App.Events.Count;
        await App.Tap("Phone");
        await App.Tap("Email");
        await App.Tap("Terms of service");
        var events = App.Events.Skip(before).ToList();
        Assert.Contains(events, e => e.StartsWith("[dial]"));
        Assert.Contains(events, e => e.StartsWith("[email]"));
        Assert.Contains(events, e => e.StartsWith("[browser]") && e.Contains("/info/terms"));
    }

    /// <summary>Opens the menu from the main screen and one of its items.</summary>
    async Task<string> OpenAsync(string item, string page)
    {
        // Starts from the main screen whatever the previous step left open, then opens the menu
        // and the item and waits for the page.
        await fixture.ToMainScreenAsync();
        await App.Tap("Menu");
        await App.Tap(item);
        return await App.WaitFor(page, Patience);
    }

    /// <summary>On Finances: adds a card through the payment page, then opens Finances again with the card listed.</summary>
    async Task<string> RegisterCardAsync()
    {
        // Counts first so the wait can tell when the new card appears. After registering, the app
        // shows the main screen's menu, so Finances is opened from there.
        var cards = Count(await App.Show(), "[button] Delete");
        await App.Tap("Add new card");
        await App.WaitFor("SimplePayCardAddView", Patience);
        await App.Tap("Register test card");
        await App.WaitFor("MainScreenViewMenu", Patience);
        await App.Tap("Finances");
        // For example, 2 Delete buttons before means Finances is returned once 3 are listed, or
        // else after the timeout.
        return await WaitUntilAsync(s => Count(s, "[button] Delete") == cards + 1);
    }

    /// <summary>The server gives the customer a company card; Finances lists it (and the menu then offers pre-orders).</summary>
    async Task<string> OpenCompanyCardAsync()
    {
        await fixture.ToMainScreenAsync();
        using var http = new HttpClient();
        // Gives the fixture's customer a company card; %2B encodes the + of the +36 prefix.
        await http.GetStringAsync($"{fixture.ServerUrl}/control/b2b?phone=%2B36{fixture.Phone}");
        await OpenAsync("Finances", "FinancesView");
        // Polls until the company card's line appears.
        return await WaitUntilAsync(s => s.Contains("B2B-CARD"));
    }

    /// <summary>Taps an address field, searches the place and picks the suggestion.</summary>
    async Task PickAddressAsync(string field, string search, string suggestion)
    {
        // The picker is typed into through its "Select this address" field and must close again
        // before the caller goes on.
        await App.Tap(field);
        await App.WaitFor("AutoCompleteSelectorView", Patience);
        await App.Type("Select this address", search);
        await App.WaitFor(suggestion, Patience);
        await App.Tap(suggestion);
        await WaitUntilAsync(s => !s.Contains("AutoCompleteSelectorView"));
    }

    async Task<string> WaitUntilAsync(Func<string, bool> done)
    {
        // The deadline is set once. Each round reads the screen, and the 200 ms pause runs only
        // when the loop continues. On timeout the last screen is returned, so callers that need
        // the condition assert on it.
        for (var until = DateTime.UtcNow + Patience; ; await Task.Delay(200))
        {
            var screen = await App.Show();
            if (done(screen) || DateTime.UtcNow > until) return screen;
        }
    }

    /// <summary>
    /// Trimming also drops a trailing \r. Count counts lines containing the text, not occurrences.
    /// </summary>
    static List<string> Lines(string screen) => screen.Split('\n').Select(l => l.Trim()).ToList();
    static int Count(string screen, string text) => Lines(screen).Count(l => l.Contains(text));
    /// <summary>
    /// Line finds the line whose first word equals the given number and throws if none does. Nth
    /// returns the number of the n-th matching line, counting from 1.
    /// </summary>
    static string Line(string screen, string number) => Lines(screen).First(l => l.Split(' ')[0] == number);
    static string Nth(string screen, string text, int n) => Lines(screen).Where(l => l.Contains(text)).ElementAt(n - 1).Split(' ')[0];

    /// <summary>The number of the first line containing the text after the line containing the anchor.</summary>
    static string After(string screen, string anchor, string text)
    {
        // If the anchor is missing, FindIndex gives -1 and Skip(-1) skips nothing, so the search
        // starts at the top; the anchor line itself is searched too.
        var lines = Lines(screen);
        return lines.Skip(lines.FindIndex(l => l.Contains(anchor))).First(l => l.Contains(text)).Split(' ')[0];
    }
}
