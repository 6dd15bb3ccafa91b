// Stand-in for the phone and its screen: starts the passenger app headless on a UI thread of its own,
// with the device services a phone gives, and plays the screen as typed commands (see README "Start").
namespace QuateRenPelraNex.Host;

static class Program
{
    static async Task Main(string[] args)
    {
        var session = await HostStart.StartAsync(HostOptions.Parse(args), Console.WriteLine);
        Console.WriteLine(await session.Show());
        Console.WriteLine(await session.Run("help"));
        while (Console.ReadLine() is string command && command.Trim() != "quit")
        {
            if (command.Trim().Length > 0)
                Console.WriteLine(await session.Run(command));
        }
    }
}
