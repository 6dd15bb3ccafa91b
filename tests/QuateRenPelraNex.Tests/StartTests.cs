/*
 * Starts separate app host processes against a server and checks which screen start-up ends on for
 * four cases: a fresh device, an earlier registered customer, an outdated client and an
 * unreachable server. Each host gets its own folder from HostProcess.Folder, and reusing a folder
 * carries a registration into the next start.
 */
using System.Net;
using System.Net.Sockets;

namespace QuateRenPelraNex.Tests;

/// <summary>Start-up: the loading screen's steps against the server end on the right screen.</summary>
[Collection("app")]
public sealed class StartTests(AppFixture fixture)
{
    [Fact]
    public async Task Fresh_device_ends_on_the_registration_screen()
    {
        await using var phone = await HostProcess.Start(fixture.ServerUrl, HostProcess.Folder());
        Assert.Contains("== RegistrationView", await phone.WaitFor("Send SMS code"));
    }

    [Fact]
    public async Task Registered_customer_with_no_ride_ends_on_the_main_screen()
    {
        var folder = HostProcess.Folder();
        // Registers a customer in the folder and disposes that host. A new host on the same folder
        // then passes a prompt answered with Not now.
        await (await HostProcess.Registered(fixture, fixture.ServerUrl, HostProcess.NewPhone(), folder)).DisposeAsync();
        await using var host = await HostProcess.Start(fixture.ServerUrl, folder);
        await host.WaitFor("Not now");
        await host.Run("tap Not now");
        await host.WaitFor("== MainScreen");
    }

    [Fact]
    public async Task Old_version_must_update_and_an_unreachable_server_offers_retry_or_exit()
    {
        // A server of its own lets the minimum version be raised without touching the shared
        // fixture's server.
        await using var server = await QuateRenPelraNex.Server.Program.StartAsync();
        await HostProcess.Control(server.Urls.First(), "minimum-client-version?value=100");
        // Binding port 0 gets a free local port; stopping the listener leaves a URL where nothing
        // answers.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var closed = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";
        listener.Stop();
        // The offline host is started without awaiting, so both hosts start at once.
        var starting = HostProcess.Start(closed, HostProcess.Folder());
        await using var old = await HostProcess.Start(server.Urls.First(), HostProcess.Folder());
        await using var offline = await starting;
        await old.WaitFor("This version of the app is out of date.");
        await old.Run("tap Update");
        await old.WaitFor($"[browser] {server.Urls.First()}/info/download");
        await old.WaitFor("[the app asked to exit");
        await offline.WaitFor("Could not find the server.");
        await offline.Run("tap Try again");
        // Trying again against the closed port must fail the same way.
        await offline.WaitFor("Could not find the server.");
        await offline.Run("tap Exit");
        await offline.WaitFor("[the app asked to exit");
    }
}
