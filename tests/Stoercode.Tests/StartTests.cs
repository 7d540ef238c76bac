/*
 * Covers startup and its online licence check, manual and automatic login, password reset, and the
 * offline and grace periods counted from the last access check stored in the local SQLite
 * database. Tests start the app with the stub server running or stopped and compare dialogs and
 * screens with IAppConstants texts. SetLastAccessCheck writes that timestamp directly into the
 * database file, so the offline and grace counters can be tested for chosen ages.
 */
using System.Net;
using SQLite;
using Stoercode.API;
using Stoercode.Persistence;
using Xunit;

namespace Stoercode.Tests;

/// <summary>
///     Jobs 1-4: start and licence check, manual login, auto login, password reset; the licence rules they rest on.
/// </summary>
public class StartTests
{
    static IAppConstants Texts => TestApp.Service<IAppConstants>();

    [Fact]
    public void StartChecksTheLicenceOnlineAndLandsOnLoginWhenRefused()
    {
        using var host = TestApp.Start();

        // With the licence refused, startup ends on the login page with no dialog.
        Assert.Equal(Texts.Get_ONLINE_LICENSE_CHECK(), TestApp.Service<GUI.StartupPageViewModel>().CurrentActivity);
        Assert.Contains("Anmelden", host.Render());
        Assert.Null(host.Dialog);
    }

    [Fact]
    public void HeaderViewModelIsOneWhetherResolvedByClassOrInterface()
    {
        using var host = TestApp.Start();

        // The class and the interface registration must resolve to the same instance.
        Assert.True(host.OnUi(() => ReferenceEquals(TestApp.Service<GUI.MainTemplateViewModel>(), TestApp.Service<IMainTemplateViewModel>())));
    }

    [Fact]
    public void NavigationBeforeTheNavigatorIsInitializedEndsAndLeavesThePage()
    {
        using var host = TestApp.Start();

        // A Navigator created here, outside the container, has not been initialized. Its
        // navigation must still finish within 15 seconds and leave the login page in place.
        var navigation = host.OnUiAsync(() => new Services.Navigator().NavigateToAsync(INavigator.NavigatableViewModel.Login));

        Assert.True(navigation.Wait(TimeSpan.FromSeconds(15)), host.Render());
        Assert.StartsWith("== LoginPage", host.Render());
    }

    [Fact]
    public void OfflineStartWithoutARecentLicenceCheckLandsOnLoginWithTheAlert()
    {
        using var host = TestApp.Start(serverRunning: false);

        Assert.True(host.WaitUntil(_ => host.Dialog != null, TimeSpan.FromSeconds(20)), host.Render());
        Assert.Contains(Texts.Get_OFFLINE_AFTER_THREE_DAYS_MESSAGE(), host.DialogText);
    }

    [Fact]
    public void ManualLoginShowsTheRefusalDialogsInTheAppsOrder()
    {
        using var host = TestApp.Start();

        // The dialogs escalate in order: empty input, a wrong password twice, then a dialog
        // offering a password reset, then one offering registration.
        Assert.Contains(Texts.Get_LOGIN_ERROR_WRONG_USER_OR_PASSWORD_EMPTY_INPUT_MESSAGE(), Login(host));
        host.Do("type Benutzername = monteur@example.com");
        host.Do("type Passwort = geheim");
        Assert.Contains(Texts.Get_LOGIN_ERROR_WRONG_USER_OR_PASSWORD_WRONG_INPUT_MESSAGE(), Login(host));
        Assert.Contains(Texts.Get_LOGIN_ERROR_WRONG_USER_OR_PASSWORD_WRONG_INPUT_MESSAGE(), Login(host));
        Assert.Contains(Texts.Get_BTN_RESET_PASSWORD(), Login(host));
        Assert.Contains(Texts.Get_BTN_REGISTER(), Login(host));

        TestApp.StopServer();
        // With the server stopped, the offline message replaces the login refusal.
        Assert.Contains(Texts.Get_YOU_ARE_OFFLINE_LOGIN_MESSAGE(), Login(host));
    }

    [Fact]
    public void LoginPageOpenedAgainLogsInWithTheStoredDataWithoutBiometricsAndIsRefused()
    {
        using var host = TestApp.Start();

        host.OnUiAsync(() => TestApp.Service<INavigator>().NavigateToAsync(INavigator.NavigatableViewModel.Login, true)).Wait();

        Assert.True(host.WaitUntil(_ => host.Dialog != null, TimeSpan.FromSeconds(20)), host.Render());
        Assert.Equal(Texts.Get_LOGIN_ERROR_WRONG_USER_OR_PASSWORD_TITLE(), host.Dialog.Title);
    }

    [Fact]
    public void PasswordResetAnswersEmptyUnknownAndKnownAddresses()
    {
        using var host = TestApp.Start();
        host.Do("tap Passwort vergessen?");
        var toasts = new List<string>();
        // Every modal page pushed from here on is taken to be a toast, and its text is collected.
        host.OnUi(() => host.Window.ModalPushed += (_, e) => toasts.Add(((GUI.CustomToastPageViewModel)e.Modal.BindingContext).ToastText));

        host.Do("tap Zurücksetzen");
        // An empty address is answered at once with a single toast.
        Assert.Equal([Texts.Get_E_MAIL_TO_RESET_EMPTY()], toasts);

        host.Do("type mustermann = niemand@example.com");
        host.Do("tap Zurücksetzen");
        Assert.True(host.WaitUntil(s => s.Contains("Kein passendes Konto"), TimeSpan.FromSeconds(10)), host.Render());

        host.Do("type mustermann = monteur@example.com");
        host.Do("tap Zurücksetzen");
        Assert.True(host.WaitUntil(s => s.Contains("== LoginPage"), TimeSpan.FromSeconds(20)), host.Render());
    }

    [Fact]
    public void PasswordResetKeepsTheScreenAliveWhileTheServerIsSlow()
    {
        using var host = TestApp.Start();
        host.Do("tap Passwort vergessen?");
        host.Do("type mustermann = monteur@example.com");
        TestApp.StopServer();
        var answer = new TaskCompletionSource();
        // Replaces the stub server with a listener on the same address. Reset requests are held
        // until answer completes, and every other request gets 204.
        using var slowServer = new HttpListener { Prefixes = { TestApp.ServerAddress } };
        slowServer.Start();
        _ = Task.Run(async () =>
        {
            while (true)
            {
                var context = await slowServer.GetContextAsync();
                _ = Task.Run(async () =>
                {
                    if (context.Request.Url!.AbsolutePath.EndsWith("reset"))
                    {
                        await answer.Task;
                        context.Response.OutputStream.Write("{\"error\":false}"u8);
                    }
                    else context.Response.StatusCode = 204;
                    context.Response.Close();
                });
            }
        });

        // Taps on a background thread. The tap must return within 15 seconds showing "Sende..."
        // while the reset answer is still held back.
        var tap = Task.Run(() => host.Do("tap Zurücksetzen"));
        try
        {
            Assert.True(tap.Wait(TimeSpan.FromSeconds(15)), "the screen froze while the server answered");
            Assert.Contains("Sende...", tap.Result);
        }
        finally
        {
            // Releases the held response even if an assertion fails, so the handler task can
            // finish.
            answer.SetResult();
        }
        Assert.True(host.WaitUntil(s => s.Contains("== LoginPage"), TimeSpan.FromSeconds(20)), host.Render());
    }

    [Theory]
    [InlineData(1, false)]
    [InlineData(4, true)]
    public void OfflineWindowExpiresAndCountsItsDaysLeft(int daysSinceLastCheck, bool expired)
    {
        using var host = TestApp.Start();
        var localTable = TestApp.Service<IDatabaseConnection>().GetLocalTable();
        // One day since the last check is inside the window, leaving OFFLINE_TIME_TILL_LOGOUT_LONG
        // − 1 days. Four days is past it and counts as expired.
        SetLastAccessCheck(DateTime.Now.AddDays(-daysSinceLastCheck));

        Assert.Equal(expired, host.OnUi(localTable.CheckOfflineTrigger));
        if (!expired)
            Assert.Equal(Texts.Get_OFFLINE_TIME_TILL_LOGOUT_LONG() - daysSinceLastCheck, host.OnUi(localTable.GetOfflineTriggerCount));

        // days are counted over a month end too, not by the day of the month
        var lastDayOfLastMonth = DateTime.Now.AddDays(-DateTime.Now.Day);
        // DateTime.Now.AddDays(-Day) is the last day of the previous month; on the 5th it lies 5
        // days back, so the grace count must be KULANZ_TIME_TILL_LOGOUT_LONG − 5.
        SetLastAccessCheck(lastDayOfLastMonth);
        Assert.Equal(Texts.Get_KULANZ_TIME_TILL_LOGOUT_LONG() - DateTime.Now.Day, host.OnUi(localTable.GetKulanzTriggerCount));
    }

    [Fact]
    public void OfflineStartInsideTheLicenceWindowOpensHomeWithTheDaysLeft()
    {
        using var host = TestApp.StartAtHome();
        SetLastAccessCheck(DateTime.Now.AddDays(-1));

        host.OnUi(() => TestApp.Service<IOfflineModeHelper>().StartAppInOfflineMode("", "", "", ""));

        Assert.True(host.WaitUntil(_ => host.Dialog != null, TimeSpan.FromSeconds(20)), host.Render());
        // A last check one day ago gives a message with one day fewer than the full offline
        // period.
        Assert.Equal(Texts.Get_OFFLINE_MODE_MESSAGE(Texts.Get_OFFLINE_TIME_TILL_LOGOUT_LONG() - 1), host.Dialog.Message);
        Assert.StartsWith("== NavigationElementPage", host.Render());
    }

    static string Login(Stoercode.Host.AppHost host)
    {
        host.Do("tap Anmelden");
        Assert.True(host.WaitUntil(_ => host.Dialog != null, TimeSpan.FromSeconds(20)), host.Render());
        string text = host.Render();
        host.Do("answer 1");
        return text;
    }

    static void SetLastAccessCheck(DateTime when)
    {
        // Opens the app's database file directly and stores the time as a config value under the
        // LAST_ACCESS_CHECKED key.
        var db = new SQLiteConnection(TestApp.Service<IFileHelper>().GetLocalFilePath("StoercodeDB.db"));
        db.InsertOrReplace(new ConfigDataElement { ConfigKeyName = Texts.Get_LAST_ACCESS_CHECKED(), ConfigValue = when.ToString() });
        db.Close();
    }
}
