using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using QuateRenPelraNex.Host;

namespace QuateRenPelraNex.Tests;

/// <summary>
/// The stand-in server in-process on a free loopback port and the app started the host's way on a
/// fresh device; the app keeps static state, so all job tests share this one app.
/// </summary>
public sealed class AppFixture : IAsyncLifetime
{
    public static readonly TimeSpan Patience = TimeSpan.FromSeconds(30);
    readonly StringWriter _console = new();
    public WebApplication Server { get; private set; }
    public string ServerUrl { get; private set; }
    public string DataFolder { get; } = Path.Combine(Path.GetTempPath(), "qrpn-tests-" + Guid.NewGuid().ToString("N"));
    public HostSession App { get; private set; }
    public string Phone { get; } = "30" + Random.Shared.Next(1000000, 9999999);
    bool _registered;

    public async Task InitializeAsync()
    {
        Console.SetOut(TextWriter.Synchronized(_console));
        Server = await QuateRenPelraNex.Server.Program.StartAsync();
        ServerUrl = Server.Urls.First();
        App = await HostStart.StartAsync(new HostOptions { DataFolder = DataFolder, ServerUrl = ServerUrl });
        await App.WaitFor("RegistrationView", Patience);
    }

    /// <summary>What the server printed (SMS codes, push messages).</summary>
    public string ServerOutput => _console.ToString();

    public string SmsCode() => Regex.Matches(ServerOutput, $@"SMS to \+36{Phone}: your registration code is (\d+)").Last().Groups[1].Value;

    /// <summary>Walks the registration wizard once, as a new user does, and ends on the main screen.</summary>
    public async Task<string> RegisterAsync()
    {
        if (!_registered)
        {
            await App.Tap("Phone number");
            await App.Type("Phone number", Phone);
            await App.Tap("Send SMS code");
            await App.WaitFor("Validation code", Patience);
            await App.Type(Number(await App.Show(), "[entry]"), SmsCode());
            await App.WaitFor("First name", Patience);
            await App.Type("First name", "Anna");
            await App.Type("Last name", "Kovacs");
            await App.Tap("Next");
            await App.WaitFor("Email address", Patience);
            await App.Type("Email address", "anna@example.com");
            await App.Tap(Number(await App.Show(), "[check]"));
            await App.Tap("Next");
            await App.WaitFor("Skip", Patience);
            await App.Tap("Skip");
            await App.Tap("Yes");
            _registered = true;
            return await App.WaitFor("MainScreen", Patience);
        }
        return await App.Show();
    }

    /// <summary>Registers once, then goes back (popups, modals, pages; a ride in progress is cancelled) until the main screen shows.</summary>
    public async Task<string> ToMainScreenAsync()
    {
        await RegisterAsync();
        for (var i = 0; i < 10; i++)
        {
            var screen = await App.Show();
            if (screen.Contains("== MainScreenViewContent")) return screen;
            if (screen.Contains("Do you want to close the app?")) await App.Tap("Stay");
            else if (screen.Contains("[button] Cancel order")) await App.Tap("Cancel order");
            else if (screen.Contains("Do you want to cancel your order?")) await App.Tap("Yes, cancel");
            else await App.Back();
        }
        return await App.WaitFor("== MainScreenViewContent", Patience);
    }

    /// <summary>The number of the first shown line that contains the text (for elements without a label).</summary>
    public static string Number(string screen, string text) =>
        screen.Split('\n').Select(l => l.Trim()).First(l => l.Contains(text)).Split(' ')[0];

    public async Task DisposeAsync()
    {
        await Server.StopAsync();
        try { Directory.Delete(DataFolder, true); } catch (IOException) { }
    }
}

[CollectionDefinition("app")]
public sealed class AppCollection : ICollectionFixture<AppFixture>;
