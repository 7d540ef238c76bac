// Stands in for the phone's screen and touch input on a console: prints the app's screen, reads commands from stdin, and
// prints the screen again whenever the app changes it by itself (a reply from the server, a toast closing, a timer).
using Microsoft.Maui.Hosting;

namespace Stoercode.Host;

/// <summary>The console program around <see cref="AppHost"/>.</summary>
public static class ConsoleHost
{
    /// <summary>Runs the app until "quit" or the end of stdin; returns the exit code.</summary>
    public static int Run(Func<MauiApp> createApp, string[] args)
    {
        var gate = new object();
        var echo = Console.IsInputRedirected;
        string? shown = null;
        var busy = true;

        void Print(string text)
        {
            lock (gate)
                Console.Out.Write(text.EndsWith('\n') ? text : text + "\n");
        }

        using var host = AppHost.Start(createApp, message => Print("» " + message));
        host.Unhandled += ex => Console.Error.WriteLine(ex);
        Print("(help lists the commands)");
        shown = host.Render();
        Print(shown);
        busy = false;

        var done = false;
        var watcher = new Thread(() =>
        {
            while (!Volatile.Read(ref done))
            {
                Thread.Sleep(500);
                lock (gate)
                    if (busy)
                        continue;
                if (!host.IsIdle)
                    continue;
                string screen;
                try
                {
                    screen = host.Render();
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                lock (gate)
                {
                    if (busy || screen == shown)
                        continue;
                    shown = screen;
                    Console.Out.Write("(the app changed the screen)\n" + screen);
                }
            }
        }) { IsBackground = true, Name = "screen watcher" };
        watcher.Start();

        string? line;
        while ((line = Console.ReadLine()) != null)
        {
            var command = line.Trim();
            if (command.Length == 0 || command.StartsWith('#'))
                continue;
            if (command is "quit" or "exit")
                break;
            lock (gate)
            {
                busy = true;
                if (echo)
                    Console.Out.Write("> " + command + "\n");
            }
            var output = host.Do(command);
            lock (gate)
            {
                Console.Out.Write(output.EndsWith('\n') ? output : output + "\n");
                if (command != "help")
                    shown = host.LastScreen?.Text;
                busy = false;
            }
        }
        Volatile.Write(ref done, true);
        return 0;
    }
}
