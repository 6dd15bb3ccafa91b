/*
 * Drives the app's account flows end to end. Every test but the settings one starts the built host
 * as a separate dotnet process per simulated phone, types text commands into its standard input
 * and reads the printed screens back. HostProcess owns one such process: Start waits for the
 * command banner, Run sends a command and returns the output up to the next banner, WaitFor
 * repeats show until a text appears, and Refused closes the popup an action raises. SMS codes and
 * server log lines are read from the fixture's server output, and GET /control/ routes change
 * server state between steps. The two tests that call the terms and inactive control routes start
 * their own server.
 */
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;

namespace QuateRenPelraNex.Tests;

/// <summary>
/// Registration branches, login with terms, settings, log out and the device
/// administrator. What needs a restart or a fresh device runs the built host in a process of its own.
/// </summary>
[Collection("app")]
public sealed class AccountTests(AppFixture fixture)
{
    /// <summary>
    /// The first host walks the wizard to the promotion step, raising each validation popup on the
    /// way, and is then disposed. The second host opens the same data folder and must resume at the
    /// promotion step, so the checkpoint has to be kept in that folder.
    /// </summary>
    [Fact]
    public async Task Wizard_refuses_bad_input_and_its_checkpoint_survives_a_restart()
    {
        var (phone, folder) = (HostProcess.NewPhone(), HostProcess.Folder());
        await using (var host = await HostProcess.Start(fixture.ServerUrl, folder))
        {
            await host.WaitFor("RegistrationView");
            Assert.Contains("HU (items: HU | AT | DE)", await host.Run("tap Phone number"));
            await host.Run($"type Phone {phone}");
            await host.Run("tap Send SMS code");
            var code = AppFixture.Number(await host.WaitFor("00:3"), "[entry]");
            await host.Refused($"type {code} abcd", "does not fit to regex");
            // Picks a code that surely differs from the real one: if the logged code is 0000 it
            // types 1111, otherwise 0000.
            await host.Refused($"type {code} {(HostProcess.Code(fixture, phone) == "0000" ? "1111" : "0000")}", "The registration code is wrong.");
            await host.Run($"type {code} {HostProcess.Code(fixture, phone)}");
            await host.WaitFor("First name");
            await host.Refused("tap Next", "'First name' is null or empty");
            await host.Run("type First Anna1");
            await host.Run("type Last Kovacs");
            await host.Refused("tap Next", "'First name' ='Anna1' does not fit");
            await host.Run("type First Anna");
            await host.Run("tap Next");
            // Keeps the first word of each [check] line, which gives the check box handles in
            // screen order. The refusals below show that checks[1] and checks[2] start ticked, so
            // each is unticked once to raise its popup and then ticked again.
            var checks = (await host.WaitFor("Email address")).Split('\n').Where(l => l.Contains("[check]")).Select(l => l.Trim().Split(' ')[0]).ToList();
            await host.Refused("tap Next", "'Email address' is null or empty");
            await host.Run("type Email anna");
            await host.Refused("tap Next", "'Email address' ='anna' does not fit");
            await host.Run("type Email anna@example.com");
            await host.Refused("tap Next", "Please accept the terms and conditions in force.");
            await host.Run($"tap {checks[0]}");
            await host.Run($"tap {checks[1]}");
            await host.Refused("tap Next", "'Privacy policy' is false");
            await host.Run($"tap {checks[1]}");
            await host.Run($"tap {checks[2]}");
            await host.Refused("tap Next", "'Profile creation' is false");
            await host.Run($"tap {checks[2]}");
            await host.Run("tap Next");
            // With the field empty the app refuses by itself; NOPE reaches the server, where
            // Store.AddPromotion refuses it as unknown.
            await host.Refused("tap Use promotion code", "This promotion code is not valid.");
            await host.Run("type Promotion NOPE");
            await host.Refused("tap Use promotion code", "Unknown promotion code.");
        }
        await using (var host = await HostProcess.Start(fixture.ServerUrl, folder))
        {
            await host.WaitFor("Use promotion code");
            await host.Run("type Promotion WELCOME");
            await host.Run("tap Use promotion code");
            await host.WaitFor("== RegistrationView");
            // WELCOME now sits in the customer's UsedCodes, so the server refuses a second use.
            await host.Refused("tap Use promotion code", "This promotion code has already been used.");
            await host.Run("tap Register bank card");
            // In WaitFor, text starting with [web is matched against the screen, not against event
            // lines.
            await host.WaitFor("[web] html");
            await host.Run("back");
            await host.Run("tap Skip");
            await host.Run("tap Yes");
            await host.WaitFor("== MainScreen");
        }
        // The logged number is +36 followed by the nine digits from NewPhone, for example
        // +36301234567.
        Assert.Contains($"(+36{phone}) registered", fixture.ServerOutput);
    }

    /// <summary>
    /// The phone is registered in one data folder and then typed on two fresh ones, and both see
    /// the already-registered notice. Only the second is confirmed through the control route. The
    /// third is still waiting when It is not me sends it to a new registration form.
    /// </summary>
    [Fact]
    public async Task Existing_customer_on_a_new_phone_waits_for_confirmation_or_says_not_me()
    {
        var phone = HostProcess.NewPhone();
        await (await HostProcess.Registered(fixture, fixture.ServerUrl, phone, HostProcess.Folder())).DisposeAsync();
        await using var second = await HostProcess.Start(fixture.ServerUrl, HostProcess.Folder());
        await using var third = await HostProcess.Start(fixture.ServerUrl, HostProcess.Folder());
        foreach (var host in new[] { second, third })
        {
            await host.WaitFor("RegistrationView");
            await host.Run("tap Phone number");
            await host.Run($"type Phone {phone}");
            await host.Run("tap Send SMS code");
            await host.Run($"type {AppFixture.Number(await host.WaitFor("Validation code"), "[entry]")} {HostProcess.Code(fixture, phone)}");
            await host.WaitFor("This phone number is already registered with a***@example.com");
            if (host == second)
            {
                // %2B is the URL-encoded plus sign, so the query carries the number as the server
                // logs it.
                await HostProcess.Control(fixture.ServerUrl, $"confirm-login?phone=%2B36{phone}");
                await host.WaitFor("== MainScreen");
            }
        }
        await third.Run("tap It is not me");
        await third.WaitFor("First name");
    }

    /// <summary>
    /// Runs on its own server, which has its own Store, so the terms control call does not reach
    /// the shared server.
    /// </summary>
    [Fact]
    public async Task Login_asks_to_accept_new_terms_then_ends_on_the_main_screen()
    {
        await using var server = await QuateRenPelraNex.Server.Program.StartAsync();
        var (url, folder) = (server.Urls.First(), HostProcess.Folder());
        await (await HostProcess.Registered(fixture, url, HostProcess.NewPhone(), folder)).DisposeAsync();
        await HostProcess.Control(url, "terms");
        await using var host = await HostProcess.Start(url, folder);
        await host.WaitFor("== TermsAndConditionsView");
        await host.Run("tap Reject");
        await host.WaitFor("Do you really reject them?");
        await host.Run("tap No");
        await host.Run("tap I accept");
        await host.WaitFor("Not now");
        await host.Run("tap Not now");
        await host.WaitFor("== MainScreen");
    }

    /// <summary>
    /// Copies a registered phone's data folder, and starting from the copy must raise a profile
    /// restoration request. The original folder then meets an inactive account and rejected terms,
    /// each ending with an exit request, after which the next start opens registration.
    /// </summary>
    [Fact]
    public async Task Login_on_another_phone_offers_restoration_an_inactive_account_and_rejected_terms_exit()
    {
        await using var server = await QuateRenPelraNex.Server.Program.StartAsync();
        var (url, folder, copy, phone) = (server.Urls.First(), HostProcess.Folder(), HostProcess.Folder(), HostProcess.NewPhone());
        await (await HostProcess.Registered(fixture, url, phone, folder)).DisposeAsync();
        // File.Copy creates no directories, so the files subfolder must exist before the copy
        // below.
        Directory.CreateDirectory(Path.Combine(copy, "files"));
        foreach (var file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            File.Copy(file, file.Replace(folder, copy));
        await using (var other = await HostProcess.Start(url, copy))
            await other.WaitFor("Your profile restoration was requested.");
        Assert.Matches($@"Profile restoration requested for customer \d+ \(\+36{phone}\)", fixture.ServerOutput);

        await HostProcess.Control(url, "inactive");
        await using (var host = await HostProcess.Start(url, folder))
        {
            await host.WaitFor("Your account is inactive.");
            await host.Run("tap Exit");
            // The text starts with [ but not [web, so WaitFor looks for it in the output since the
            // last action.
            await host.WaitFor("[the app asked to exit");
        }
        await HostProcess.Control(url, "inactive?value=false");
        await HostProcess.Control(url, "terms");
        await using (var host = await HostProcess.Start(url, folder))
        {
            await host.WaitFor("== TermsAndConditionsView");
            await host.Run("tap Reject");
            await host.Run("tap Yes");
            await host.WaitFor("[the app asked to exit");
        }
        await using (var host = await HostProcess.Start(url, folder))
            await host.WaitFor("== RegistrationView");
    }

    /// <summary>
    /// Runs on the shared fixture.App. The order is chosen from the label shown so that both
    /// languages get set and the app ends in the one it started with, for example English then
    /// Magyar when Magyar is shown.
    /// </summary>
    [Fact]
    public async Task Settings_switches_the_language()
    {
        await fixture.ToMainScreenAsync();
        await fixture.App.Tap("Menu");
        await fixture.App.Tap("Settings");
        var languages = (await fixture.App.WaitFor("[tap] Language", AppFixture.Patience)).Contains("Magyar") ? new[] { "English", "Magyar" } : ["Magyar", "English"];
        foreach (var language in languages)
        {
            // The tap in the loop condition is the switch itself; while its answer says disabled,
            // it is retried every 300 ms until Patience runs out.
            for (var until = DateTime.UtcNow + AppFixture.Patience; (await fixture.App.Tap("Language")).Contains("disabled") && DateTime.UtcNow < until;)
                await Task.Delay(300);
            await fixture.App.WaitFor("Language " + language, AppFixture.Patience);
        }
        // Polls the server output for up to Patience until both culture lines appear, so the
        // asserts below fail only after the wait.
        for (var until = DateTime.UtcNow + AppFixture.Patience; !(fixture.ServerOutput.Contains("prefers en-US") && fixture.ServerOutput.Contains("prefers hu-HU")) && DateTime.UtcNow < until;)
            await Task.Delay(100);
        Assert.Contains("prefers hu-HU", fixture.ServerOutput);
        Assert.Contains("prefers en-US", fixture.ServerOutput);
        // Back may land on the menu first, which then needs a second Back. ToMainScreenAsync then
        // leaves the shared app on the main screen.
        if ((await fixture.App.Back()).Contains("== MainScreenViewMenu")) await fixture.App.Back();
        await fixture.ToMainScreenAsync();
    }

    [Fact]
    public async Task Log_out_asks_then_wipes_the_phone_and_starts_again()
    {
        var (phone, folder) = (HostProcess.NewPhone(), HostProcess.Folder());
        await using var host = await HostProcess.Registered(fixture, fixture.ServerUrl, phone, folder);
        await host.Run("tap Menu");
        await host.Run("tap Log out");
        Assert.Contains("Anna Kovacs", await host.Run("tap Cancel"));
        await host.Run("tap Log out");
        await host.Run($"tap {AppFixture.Number(await host.WaitFor("Do you want to log out?"), "[button]")}");
        await host.WaitFor("== RegistrationView");
        // After log out, the phone's preferences.json must no longer hold the number.
        Assert.DoesNotContain(phone, File.ReadAllText(Path.Combine(folder, "preferences.json")));
    }

    [Fact]
    public async Task Device_administrator_needs_the_password_and_restarts_on_a_new_server()
    {
        await using var host = await HostProcess.Start(fixture.ServerUrl, HostProcess.Folder());
        await host.WaitFor("== RegistrationView");
        await host.Run("tap Back");
        await host.Run("tap Welcome!");
        await host.Run($"type {AppFixture.Number(await host.WaitFor("Device administration"), "[entry]")} wrong");
        await host.Refused("tap Show", "Please enter the correct password");
        await host.Run("tap Welcome!");
        await host.Run($"type {AppFixture.Number(await host.WaitFor("Device administration"), "[entry]")} pulpfiction");
        await host.Run("tap Show");
        var screen = await host.WaitFor("== DeviceAdministratorView");
        Assert.Contains("Android 14", screen);
        Assert.Contains(fixture.ServerUrl, screen);
        await host.Run("tap Set custom URL");
        await host.Run($"type {AppFixture.Number(await host.WaitFor("Custom URL"), "[entry]")} http://127.0.0.1:9");
        await host.Run("tap OK");
        await host.WaitFor("Could not find the server.");
    }
}

/// <summary>The built host in a process of its own (a phone with its own data folder): typed commands in, the screen out.</summary>
sealed class HostProcess : IAsyncDisposable
{
    readonly Process _process;
    /// <summary>
    /// Collects both the output and the error lines. The event handlers run on other threads, so
    /// every access takes the lock.
    /// </summary>
    readonly StringBuilder _output = new();
    /// <summary>
    /// Offset in _output where the last command other than show began; WaitFor searches event lines
    /// from here.
    /// </summary>
    int _actionMark;

    HostProcess(Process process) => _process = process;

    /// <summary>
    /// Shared by all instances. The exit handler deletes each listed folder, and a folder the host
    /// never created throws DirectoryNotFoundException, an IOException, so it is skipped.
    /// </summary>
    static readonly List<string> Folders = new();

    static HostProcess() => AppDomain.CurrentDomain.ProcessExit += (_, _) =>
    {
        foreach (var folder in Folders)
            try { Directory.Delete(folder, true); } catch (IOException) { }
    };

    /// <summary>A data folder of a new phone (deleted when the tests end).</summary>
    public static string Folder()
    {
        lock (Folders)
        {
            Folders.Add(Path.Combine(Path.GetTempPath(), "qrpn-phone-" + Guid.NewGuid().ToString("N")));
            return Folders[^1];
        }
    }

    public static string NewPhone() => "30" + Random.Shared.Next(1000000, 9999999);

    /// <summary>
    /// Takes the last code logged for the number, so a resent code wins. If no code was logged,
    /// Last throws InvalidOperationException.
    /// </summary>
    public static string Code(AppFixture fixture, string phone) =>
        Regex.Matches(fixture.ServerOutput, $@"SMS to \+36{phone}: your registration code is (\d+)").Last().Groups[1].Value;

    /// <summary>
    /// GetStringAsync throws on a non-success status, so a refused control call fails the test.
    /// </summary>
    public static Task Control(string server, string route) => new HttpClient().GetStringAsync($"{server}/control/{route}");

    /// <summary>Starts a fresh phone and walks the wizard to the main screen.</summary>
    public static async Task<HostProcess> Registered(AppFixture fixture, string server, string phone, string folder)
    {
        var host = await Start(server, folder);
        await host.WaitFor("RegistrationView");
        await host.Run("tap Phone number");
        await host.Run($"type Phone {phone}");
        await host.Run("tap Send SMS code");
        await host.Run($"type {AppFixture.Number(await host.WaitFor("Validation code"), "[entry]")} {Code(fixture, phone)}");
        await host.WaitFor("First name");
        await host.Run("type First Anna");
        await host.Run("type Last Kovacs");
        await host.Run("tap Next");
        await host.Run("type Email anna@example.com");
        // Ticks only the first check box; the wizard test shows the other two start ticked.
        await host.Run($"tap {AppFixture.Number(await host.WaitFor("Email address"), "[check]")}");
        await host.Run("tap Next");
        await host.WaitFor("Skip");
        await host.Run("tap Skip");
        await host.Run("tap Yes");
        await host.WaitFor("== MainScreen");
        return host;
    }

    /// <summary>Starts the built host (stubs/Host, same configuration as the tests) and waits for its first screen.</summary>
    public static async Task<HostProcess> Start(string server, string folder)
    {
        // With BaseDirectory at root/tests/QuateRenPelraNex.Tests/bin/Debug/<framework>, five
        // Parent steps reach root. The configuration and framework names are reused for the host's
        // own bin folder.
        var bin = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
        var root = bin.Parent!.Parent!.Parent!.Parent!.Parent!.FullName;
        var dll = Path.Combine(root, "stubs", "Host", "bin", bin.Parent.Name, bin.Name, "Host.dll");
        var info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
        foreach (var arg in new[] { dll, "--server", server, "--data", folder }) info.ArgumentList.Add(arg);
        var host = new HostProcess(new Process { StartInfo = info });
        host._process.OutputDataReceived += (_, e) => { lock (host._output) host._output.AppendLine(e.Data); };
        host._process.ErrorDataReceived += (_, e) => { lock (host._output) host._output.AppendLine(e.Data); };
        host._process.Start();
        host._process.BeginOutputReadLine();
        host._process.BeginErrorReadLine();
        // Polls every 100 ms for the banner. If Patience runs out or the process exits, it fails
        // and shows everything printed so far.
        for (var until = DateTime.UtcNow + AppFixture.Patience; !host.Since(0).Contains("commands: show"); await Task.Delay(100))
            if (DateTime.UtcNow > until || host._process.HasExited) throw new InvalidOperationException("the host did not start:\n" + host.Since(0));
        // Moving the mark past the start-up output keeps event waits from matching lines printed
        // before the first action.
        host._actionMark = host._output.Length;
        return host;
    }

    string Since(int mark)
    {
        lock (_output) return _output.ToString(mark, _output.Length - mark);
    }

    /// <summary>Runs one command and returns what the host printed for it (an unknown command, "?", fences the answer).</summary>
    public async Task<string> Run(string command)
    {
        int mark;
        lock (_output) mark = _output.Length;
        // show leaves _actionMark alone, so the repeated shows in WaitFor keep searching from the
        // last real action.
        if (command != "show") _actionMark = mark;
        // The answer is whatever comes before the first banner printed after the mark.
        await _process.StandardInput.WriteLineAsync(command + "\n?");
        for (var until = DateTime.UtcNow + AppFixture.Patience; DateTime.UtcNow < until && !_process.HasExited; await Task.Delay(50))
        {
            var seen = Since(mark);
            if (seen.IndexOf("commands: show") is var end and >= 0) return seen[..end];
        }
        throw new TimeoutException($"no answer to '{command}'; the host printed:\n{Since(Math.Max(0, mark - 2000))}");
    }

    /// <summary>Shows the screen until it contains the text (an event line such as "[browser]": until it was printed since the last action).</summary>
    public async Task<string> WaitFor(string text)
    {
        for (var until = DateTime.UtcNow.AddSeconds(60); DateTime.UtcNow < until; await Task.Delay(300))
        {
            var screen = await Run("show");
            // For example, [browser] is searched for in the output since the last action, while
            // First name must be on the latest screen; case is ignored in both.
            if ((text.StartsWith('[') && !text.StartsWith("[web") ? Since(_actionMark) : screen).Contains(text, StringComparison.OrdinalIgnoreCase)) return screen;
        }
        throw new TimeoutException($"'{text}' not shown; the host printed:\n{Since(_actionMark)}");
    }

    /// <summary>The action brings a popup with the text; its button closes it.</summary>
    public async Task Refused(string action, string text)
    {
        await Run(action);
        // Waits for the popup, then taps the [button] handle read from that screen.
        await Run("tap " + AppFixture.Number(await WaitFor(text), "[button]"));
    }

    public async ValueTask DisposeAsync()
    {
        // A running host is asked to quit and is killed if it has not exited after 10 seconds; the
        // Process is disposed either way.
        if (!_process.HasExited)
        {
            await _process.StandardInput.WriteLineAsync("quit");
            if (!_process.WaitForExit(10000)) _process.Kill();
        }
        _process.Dispose();
    }
}
