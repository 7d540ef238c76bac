/*
 * Drives the app through its host with text commands such as tap, pick and answer, and checks four
 * areas: settings storage, the menu's repairs, the update page and the automatic update, all
 * against a local HTTP server serving a JSON data file. Helpers compare, per local table, the rows
 * the app holds with the rows the server's data offers, using ServerTables to map one local table
 * onto one or more server arrays. Serve swaps the running server for one serving a changed copy of
 * the shipped data. Tests that use StartAtHome call Serve after that first sync, so only the later
 * sync sees the change. Tests run one after another, each on a fresh app with an empty data
 * folder.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Networking;
using SQLite;
using Stoercode.API;
using Stoercode.GUI;
using Stoercode.Host;
using Stoercode.Logic;
using Stoercode.Persistence;
using Stoercode.Server;
using Xunit;

namespace Stoercode.Tests;

/// <summary>Settings, database sync and repairs (Menu page, Update page), automatic update.</summary>
public class SyncTests
{
    /// <summary>
    /// Upper bound for each wait on a screen or sync result; WaitUntil returns false once it
    /// passes, and the asserts then fail with the rendered screen as message.
    /// </summary>
    static readonly TimeSpan Wait = TimeSpan.FromSeconds(60);

    // local table → the server data file's tables that fill it
    static readonly Dictionary<DBs, string[]> ServerTables = new()
    {
        [DBs.ERRORCODE] = ["Errorcodes"],
        [DBs.NAVIGATION_ELEMENT] = ["NavigationElements"],
        [DBs.NAVIGATION_ELEMENT_TO_ERROR_CODE_RELATION] = ["NavigationToErrorcode"],
        [DBs.CONTACT_DATA] = ["ContactData"],
        [DBs.ACCESS_DATA] = ["AccessData"],
        [DBs.VENDOR_NOTE] = ["VendorNotes"],
        [DBs.MANUAL] = ["Manuals", "Documents"],
        [DBs.SPAREPART_DATA] = ["Spareparts"],
        [DBs.LOGO_DATA] = ["LogoData"],
        [DBs.CATEGORY_PICTURE] = ["CategoryPictures"],
        [DBs.WARTUNGSPLAN] = ["Wartungsplan"],
        [DBs.WARTUNGSPLAN_STEP] = ["WartungsplanStep"],
        [DBs.WARTUNGSPLAN_TASK] = ["WartungsplanTask"],
        [DBs.WARTUNGSPLAN_TO_MODEL] = ["WartungsplanToModel"],
    };

    /// <summary>
    /// Reads the file the default server serves, fresh on each call, so a change made by one test
    /// never reaches another; comments in the file are skipped instead of failing the parse.
    /// </summary>
    static JsonObject ShippedData() =>
        JsonNode.Parse(File.ReadAllText(StubServer.ShippedDataFile), documentOptions: new() { CommentHandling = JsonCommentHandling.Skip })!.AsObject();

    /// <summary>
    /// Sums the lengths of every server array that feeds the local table, e.g. MANUAL with 3
    /// Manuals and 2 Documents rows gives 5; a missing array throws rather than counting as zero.
    /// </summary>
    static int ServerCount(JsonObject data, DBs table) => ServerTables[table].Sum(name => data[name]!.AsArray().Count);

    /// <summary>
    /// Runs the count through OnUi, as the other service calls in these tests do, so it executes on
    /// the app's UI thread.
    /// </summary>
    static int LocalCount(AppHost host, DBs table) => host.OnUi(() => TestApp.Service<ILocalTable>().GetDatabaseCount(table));

    /// <summary>Replaces the server with one serving the shipped data as changed by <paramref name="change"/>.</summary>
    static StubServer Serve(Action<JsonObject> change)
    {
        // The new server listens on the same ServerAddress the app is pointed at, so the running
        // one is disposed first to free the port.
        TestApp.StopServer();
        var data = ShippedData();
        change(data);
        // The changed data goes to a temporary file, which the new server is given as its data
        // file.
        var file = Path.GetTempFileName();
        File.WriteAllText(file, data.ToJsonString());
        // This server is not kept by TestApp, so the caller owns it (the tests hold it in a
        // using), and a later TestApp.Start with serverRunning false leaves it running.
        var server = new StubServer(TestApp.ServerAddress, file, TestApp.Inbox);
        server.Start();
        return server;
    }

    static void AddErrorcodes(JsonObject data, int count, DateTime changed)
    {
        var rows = data["Errorcodes"]!.AsArray();
        // New ids continue after the highest existing one so rows never collide, e.g. highest Id
        // 40 and count 3 give 41, 42, 43; on an empty array they start at 1.
        var first = rows.Count == 0 ? 1 : rows.Max(row => (int)row!["Id"]!) + 1;
        for (var i = 0; i < count; i++)
            rows.Add(new JsonObject { ["Id"] = first + i, ["Label"] = $"N{i}", ["Content"] = "<p>Neu</p>", ["Changed"] = changed.ToString(StubServer.DateFormat) });
    }

    // as the app's last sync left them: the stored time of the last update and of the last update question
    static void SetSyncTimes(AppHost host, DateTime lastUpdate, DateTime lastQuestion) => host.OnUi(() =>
    {
        // Writes straight to the app's database file, overwriting what the preceding sync stored,
        // so a test can place the last update and last question at chosen times.
        using var db = new SQLiteConnection(TestApp.Service<IFileHelper>().GetLocalFilePath("StoercodeDB.db"));
        db.InsertOrReplace(new ConfigDataElement { ConfigKeyName = "LastDatabaseUpdate", ConfigValue = lastUpdate.ToString() });
        // The question time is stored as ticks while the update time above is stored as DateTime
        // text; the two keys use different formats.
        db.InsertOrReplace(new ConfigDataElement { ConfigKeyName = "LastDatabaseUpdateQuestion", ConfigValue = lastQuestion.Ticks.ToString() });
    });

    /// <summary>Gives a command and watches the screens meanwhile: true if one of them shows <paramref name="text"/> (e.g. a toast).</summary>
    static bool DoAndSee(AppHost host, string command, string text)
    {
        // The command runs on another task so the screens are watched while it is still running; a
        // briefly shown text such as a toast could already be gone once Do returns.
        var done = Task.Run(() => host.Do(command));
        var seen = host.WaitUntil(screen => screen.Contains(text), Wait);
        // Waiting for the command even after the text was seen keeps the next step from
        // overlapping it, and an exception thrown by Do surfaces here.
        done.Wait();
        return seen;
    }

    #region Settings (job 5)

    [Fact]
    public void MenuPickersStoreIntervalAndCompressionSeparatelyAndReadThemBack()
    {
        using var host = TestApp.Start();
        host.Do("tap Einstellungen");
        // The unlabeled first picker is addressed by position; choice 2 is the interval read back
        // below as every 10 days.
        host.Do("pick 1 = 2");
        host.Do("pick Komprimierung = 1");
        host.Do("back");

        // Opening the menu a second time makes both pickers read their values back from storage
        // rather than keep what was picked.
        var menu = host.Do("tap Einstellungen");

        Assert.Contains("picker \"Alle 10 Tage\" = \"Alle 10 Tage\"", menu);
        Assert.Contains("picker \"Komprimierung\" = \"An\"", menu);
        // The interval is stored as ticks: 10 days is 8,640,000,000,000.
        Assert.Equal(TimeSpan.FromDays(10).Ticks, host.OnUi(() => TestApp.Service<ILocalTable>().GetDatabaseUpdateInterval()));
        Assert.Equal(1, host.OnUi(() => TestApp.Service<ILocalTable>().GetDatabaseUpdateKomprimierung()));
    }

    [Theory]
    [InlineData("Jane.Doe", true)]
    [InlineData("JDOE", true)]
    [InlineData("monteur@example.com", false)]
    public void DebugToggleIsOfferedToTheNamedUsersOnly(string username, bool offered)
    {
        using var host = TestApp.Start();
        // The user name is saved before the menu opens, since the toggle's presence is checked on
        // that opening.
        host.OnUi(() => TestApp.Service<ILocalTable>().SaveUsername(username));

        var menu = host.Do("tap Einstellungen");

        Assert.Equal(offered, menu.Contains("View Datenbank"));
        // A user not on the list has no toggle to tap, so the test ends here.
        if (!offered) return;
        Assert.True(DoAndSee(host, "tap View Datenbank", "Debugging aktiviert"), host.Render());
        Assert.True(host.OnUi(() => TestApp.Service<IDebugService>().IsDebuggingEnabled()));
    }

    [Fact]
    public void DeletingTheOutboxRemovesStoredReportsAndTellsHowMany()
    {
        using var host = TestApp.Start();
        host.OnUi(() =>
        {
            var local = TestApp.Service<ILocalTable>();
            // One stored report of each kind, so the toast's count of 2 shows that both outboxes
            // were emptied.
            local.InsertReportData("Feedback", "Text", "", "", "", "", "", "", "1");
            local.InsertWartungsplanReportData("{}", "", "", "", "", "", "1");
        });
        host.Do("tap Einstellungen");
        host.Do("tap Löschen");

        Assert.True(DoAndSee(host, "answer Löschen", "Gelöschte Einträge: 2"), host.Render());
        Assert.Equal(0, host.OnUi(() => TestApp.Service<ILocalTable>().GetReportCount() + TestApp.Service<ILocalTable>().GetWartungsplanReportCount()));
    }

    // a second tap on a repair before the first one's dialog shows starts nothing: one dialog, and none once it is cancelled
    [Theory]
    [InlineData("Wartungslisten auffrischen")]
    [InlineData("Störungscodes auffrischen")]
    [InlineData("Datenbank auffrischen")]
    public void ASecondQuickTapOnARepairStartsNothing(string button)
    {
        using var host = TestApp.Start();
        host.Do("tap Einstellungen");

        host.OnUi(() =>
        {
            // Both executions run in one UI call, so the second starts before the first's dialog
            // can appear, which a host.Do tap cannot produce because it waits for the screen.
            var command = host.CurrentPage.GetVisualTreeDescendants().OfType<Button>().Single(b => b.Text == button).Command;
            command.Execute(null);
            command.Execute(null);
        });
        // Gives the first repair time to show its dialog before the dialogs are counted.
        host.WaitForIdle();

        Assert.Equal(1, host.Dialogs.Count);
        host.Do("answer 2");
        // Cancelling the one dialog leaves none behind, so the second tap queued nothing.
        Assert.Null(host.Dialog);
    }

    [Fact]
    public void ReadingTheCompressionSettingLeavesNoConnectionOpen()
    {
        using var host = TestApp.Start();
        var file = TestApp.Service<IFileHelper>().GetLocalFilePath("StoercodeDB.db");
        // Counts this process's open file descriptors whose link points at the database file; this
        // relies on Linux's /proc file system.
        int Open() => new DirectoryInfo("/proc/self/fd").GetFiles().Count(fd => fd.LinkTarget == file);
        var before = Open();

        host.OnUi(() => TestApp.Service<IDataInfo>().GetKomprimierungsStatus());

        // An equal count before and after means the read closed every connection it opened.
        Assert.Equal(before, Open());
    }

    #endregion

    #region Sync and repairs (job 6)

    [Fact]
    public void RepairingTheDatabaseFromTheMenuLoadsEveryTableAndTheCheckFindsItInStep()
    {
        using var host = TestApp.Start();
        host.Do("tap Einstellungen");
        host.Do("tap Datenbank auffrischen");
        Assert.True(DoAndSee(host, "answer Weiter", "Die Datenbank wurde repariert."), host.Render());

        var data = ShippedData();
        // Each local table must hold exactly as many rows as its server arrays together; the
        // message names the table and both counts when one differs.
        foreach (var table in ServerTables.Keys)
            Assert.True(ServerCount(data, table) == LocalCount(host, table), $"{table}: server {ServerCount(data, table)}, local {LocalCount(host, table)}");
        Assert.True(host.WaitUntil(screen => screen.Contains("== MenuPage"), Wait));
        var menu = host.Render();
        // Back on the menu, its status shows neither marker once the repaired database is current.
        Assert.DoesNotContain("UPDATE", menu);
        Assert.DoesNotContain("UNGEPRÜFT", menu);
    }

    [Fact]
    public void UpdatePageLoadsAFreshPhoneWithProgressAndStepsThenGoesHome()
    {
        using var host = TestApp.Start();
        var progress = new List<double>();
        var steps = new List<string>();
        var listener = new object();
        UpdatePageViewModel update;
        // The controller reports progress and step texts through MessagingCenter; the lists are
        // locked because the callbacks need not run on the test's thread.
        MessagingCenter.Subscribe<UpdatePageController, double>(listener, "SetProgressBarProgress", (_, value) => { lock (progress) progress.Add(value); });
        MessagingCenter.Subscribe<UpdatePageController, string>(listener, "SetStep", (_, step) => { lock (steps) steps.Add(step); });
        try
        {
            // where a successful licence check leads with an empty database
            host.OnUiAsync(() => TestApp.Service<INavigator>().NavigateToAsync(INavigator.NavigatableViewModel.Update, true)).Wait();
            update = (UpdatePageViewModel)host.OnUi(() => ((NavigationPage)host.Window.Page).CurrentPage.BindingContext);
            Assert.True(host.WaitUntil(screen => screen.Contains("Die Daten wurden erfolgreich aktualisiert."), Wait), host.Render());
            Assert.True(host.WaitUntil(screen => screen.Contains("stack: NavigationPage[NavigationElementPage]"), Wait), host.Render());
        }
        finally
        {
            // MessagingCenter subscriptions are process-wide, so they are removed even on failure,
            // keeping later tests from feeding these lists.
            MessagingCenter.Unsubscribe<UpdatePageController, double>(listener, "SetProgressBarProgress");
            MessagingCenter.Unsubscribe<UpdatePageController, string>(listener, "SetStep");
        }

        var data = ShippedData();
        foreach (var table in ServerTables.Keys)
            Assert.True(ServerCount(data, table) == LocalCount(host, table), $"{table}: server {ServerCount(data, table)}, local {LocalCount(host, table)}");
        Assert.Equal(100, progress.Last());
        // Progress never goes down: the sequence equals its sorted copy.
        Assert.Equal(progress.Order(), progress);
        // its bar takes 0..1
        Assert.Equal(1, update.UpdateProgress, 6);
        Assert.Equal("100 %", update.UpdateText);
        Assert.Contains("Störcodes werden aktualisiert...", steps);
        Assert.Equal("Update abgeschlossen", steps.Last());
    }

    // on mobile data the update page asks first; declined with an empty database it goes back to the login
    [Theory]
    [InlineData("Laden", "NavigationElementPage")]
    [InlineData("Später", "LoginPage")]
    public void UpdateOnMobileDataAsksFirst(string answer, string page)
    {
        using var host = TestApp.Start();
        // A cellular connection with internet access is what makes the update page ask before
        // loading.
        host.Connectivity.Set(NetworkAccess.Internet, ConnectionProfile.Cellular);

        host.OnUiAsync(() => TestApp.Service<INavigator>().NavigateToAsync(INavigator.NavigatableViewModel.Update, true)).Wait();
        Assert.True(host.WaitUntil(screen => screen.Contains("Mobile Datenverbindung"), Wait), host.Render());
        host.Do("answer " + answer);

        // Laden downloads and goes home; Später, with nothing in the database yet, returns to the
        // login.
        Assert.True(host.WaitUntil(screen => screen.Contains("== " + page), Wait), host.Render());
    }

    [Theory]
    [InlineData("Störungscodes auffrischen", "Die Störcodes wurden repariert.", new[] { DBs.ERRORCODE })]
    [InlineData("Wartungslisten auffrischen", "Das Wartungsmodul wurde repariert.", new[] { DBs.WARTUNGSPLAN, DBs.WARTUNGSPLAN_STEP, DBs.WARTUNGSPLAN_TASK, DBs.WARTUNGSPLAN_TO_MODEL })]
    public void EachMenuRepairReloadsItsOwnTables(string button, string done, DBs[] tables)
    {
        using var host = TestApp.Start();
        host.Do("tap Einstellungen");
        host.Do("tap " + button);
        Assert.True(DoAndSee(host, "answer Weiter", done), host.Render());

        var data = ShippedData();
        foreach (var table in ServerTables.Keys)
            Assert.Equal(tables.Contains(table) ? ServerCount(data, table) : 0, LocalCount(host, table));
    }

    // error codes come in pages of 10000: a full page asks for the next one, a short page ends the download
    [Theory]
    [InlineData(9999)]
    [InlineData(10000)]
    [InlineData(10001)]
    public void ErrorCodesAreDownloadedPageByPageUntilAShortPage(int count)
    {
        // 9999 is one short page; 10000 is a full page followed by an empty one, which counts as
        // short; 10001 is a full page plus a page of 1.
        using var server = Serve(data =>
        {
            // Clearing the shipped codes first makes the local count equal count exactly.
            data["Errorcodes"]!.AsArray().Clear();
            AddErrorcodes(data, count, new DateTime(2024, 3, 1));
        });
        // Starting with serverRunning true would start a second server on the same address; false
        // only stops TestApp's own server and leaves Serve's running.
        using var host = TestApp.Start(serverRunning: false);
        host.Do("tap Einstellungen");
        host.Do("tap Störungscodes auffrischen");
        Assert.True(DoAndSee(host, "answer Weiter", "Die Störcodes wurden repariert."), host.Render());

        Assert.Equal(count, LocalCount(host, DBs.ERRORCODE));
    }

    // a sync asks the server what changed since the last one: nothing new is left alone, a new fault code is fetched
    [Theory]
    [InlineData(0, "Es sind keine neuen Störcodes vorhanden.")]
    [InlineData(1, "Die Daten wurden erfolgreich aktualisiert.")]
    public void ASecondSyncFetchesOnlyWhatIsNew(int newErrorcodes, string toast)
    {
        using var host = TestApp.StartAtHome();
        // The new codes get the current time as their change date, later than the sync StartAtHome
        // just ran.
        using var server = Serve(data => AddErrorcodes(data, newErrorcodes, DateTime.Now));
        var controller = TestApp.Service<IUpdateController>();

        // as the popup menu's update entry does
        host.OnUi(() =>
        {
            // Sets the flag the popup menu sets before calling the routine, so the run follows
            // that entry's path and toasts.
            TestApp.Service<IAppConstants>().Set_IS_COMMING_FROM_POPUP_MENU_AND_ASKING_FOR_UPDATE(true);
            controller.UpdateRoutine(false);
        });

        Assert.True(host.WaitUntil(screen => screen.Contains(toast), Wait), host.Render());
        // 12 is the error code count the shipped data leaves after StartAtHome; each new code adds
        // one.
        Assert.Equal(12 + newErrorcodes, LocalCount(host, DBs.ERRORCODE));
        // After the sync the controller reports nothing left to fetch.
        Assert.False(controller.AreUpdatesAvailable());
    }

    #endregion

    #region Automatic update (job 7)

    // the home page asks for an automatic update; it runs in the background once the interval (1 day) is over, on Wi-Fi,
    // and not twice a day
    [Theory]
    [InlineData(1, 2, true, true)]
    [InlineData(0, 2, true, false)]
    [InlineData(1, 0, true, false)]
    [InlineData(1, 2, false, false)]
    public void AutomaticUpdateRunsInTheBackgroundAfterTheIntervalOnWifi(int daysSinceUpdate, int daysSinceQuestion, bool wifi, bool runs)
    {
        using var host = TestApp.StartAtHome();
        using var server = Serve(data => AddErrorcodes(data, 1, DateTime.Now));
        // Overwrites the times StartAtHome's sync stored; the extra hour puts the question further
        // back than whole days.
        SetSyncTimes(host, DateTime.Now.AddDays(-daysSinceUpdate), DateTime.Now.AddDays(-daysSinceQuestion).AddHours(-1));
        if (!wifi) host.Connectivity.Set(NetworkAccess.Internet, ConnectionProfile.Cellular);
        var header = new List<double>();
        var listener = new object();
        MessagingCenter.Subscribe<UpdatePageController, double>(listener, "SetProgressBarProgress", (_, value) => { lock (header) header.Add(value); });
        try
        {
            // as the start does once it has opened the home page
            host.OnUi(() => TestApp.Service<IUpdateController>().DoAutoUpdateAfterSetTime(false));

            // Where no update should run, the toast is awaited only 5 seconds, and its absence in
            // that window counts as no run.
            Assert.Equal(runs, host.WaitUntil(screen => screen.Contains("Die Daten wurden erfolgreich aktualisiert."), runs ? Wait : TimeSpan.FromSeconds(5)));
        }
        finally
        {
            MessagingCenter.Unsubscribe<UpdatePageController, double>(listener, "SetProgressBarProgress");
        }

        // Run or not, the app stays on the home page, so the update happens in the background.
        Assert.Contains("stack: NavigationPage[NavigationElementPage]", host.Render());
        Assert.Equal(runs ? 13 : 12, LocalCount(host, DBs.ERRORCODE));
        // With no progress message at all the list is empty and LastOrDefault gives 0.
        Assert.Equal(runs ? 100 : 0, header.LastOrDefault());
        Assert.False(TestApp.Service<IUpdateController>().GetIsUpdateRunning());
    }

    #endregion
}
