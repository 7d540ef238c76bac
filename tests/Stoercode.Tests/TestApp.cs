using System.Net;
using System.Reflection;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Stoercode.API;
using Stoercode.Datatypes;
using Stoercode.Host;
using Stoercode.Logic.HelperClasses;
using Stoercode.Server;
using Xunit;

// one app per process: the tests run one after the other
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Stoercode.Tests;

/// <summary>
///     Starts the app in the stand-in host against the stand-in server, as README's run command does.
/// </summary>
public static class TestApp
{
    public static string ServerAddress { get; private set; }
    public static string Inbox { get; } = Directory.CreateTempSubdirectory("stoercode-inbox").FullName;
    private static StubServer server;

    [ModuleInitializer]
    internal static void PointTheAppAtTheServer()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        ServerAddress = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/";
        listener.Stop();
        Environment.SetEnvironmentVariable("STOERCODE_SERVER", ServerAddress);
    }

    public static void StartServer()
    {
        server ??= new StubServer(ServerAddress, StubServer.ShippedDataFile, Inbox);
        server.Start();
    }

    public static void StopServer()
    {
        server?.Dispose();
        server = null;
    }

    /// <summary>A new phone: empty data folder; the server runs unless told otherwise.</summary>
    public static AppHost Start(bool serverRunning = true)
    {
        if (serverRunning) StartServer(); else StopServer();
        // a new process: the app's once-per-process flags start over
        foreach (var (type, name, value) in new[] { (typeof(Logic.CameraPictureController), "_isInitializeSubscriptions", false),
                     (typeof(Logic.CameraPictureController), "_mediaPickerNotInProgress", true), (typeof(LogicController), "isInitializeSubscriptions", false),
                     (typeof(OfflineModeHelper), "isInitializeSubscriptions", false) })
            type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic)!.SetValue(null, value);
        // and MAUI's shared instances of the resource dictionaries (their converters hold the old app's services)
        ((ConditionalWeakTable<Type, Microsoft.Maui.Controls.ResourceDictionary>)typeof(Microsoft.Maui.Controls.ResourceDictionary).GetField("s_instances", BindingFlags.Static | BindingFlags.NonPublic)!.GetValue(null)!).Clear();
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("stoercode-phone").FullName);
        var host = AppHost.Start(MauiProgram.CreateMauiApp);
        Assert.True(host.WaitUntil(s => s.Contains("LoginPage"), TimeSpan.FromSeconds(30)), host.Render());
        return host;
    }

    /// <summary>
    ///     Behind the licence check: syncs the data from the Menu page (Login → Einstellungen → Datenbank auffrischen), then
    ///     opens the home page as a successful login does.
    /// </summary>
    public static AppHost StartAtHome()
    {
        var host = Start();
        host.Do("tap Einstellungen");
        host.Do("tap Datenbank auffrischen");
        host.Do("answer 1");
        Assert.True(host.WaitUntil(_ => host.Dialog == null && host.OnUi(() => Service<Persistence.ILocalTable>().GetDatabaseCount(Persistence.DBs.LOGO_DATA)) > 0, TimeSpan.FromSeconds(60)), host.Render());
        host.WaitForIdle();
        host.OnUiAsync(() => Service<INavigator>().NavigateToAsync(INavigator.NavigatableViewModel.NavigationElement, new NavigationElement { Id = 0 }, true)).Wait();
        host.WaitForIdle();
        return host;
    }

    public static T Service<T>() => ServiceHelper.GetService<T>();
}
