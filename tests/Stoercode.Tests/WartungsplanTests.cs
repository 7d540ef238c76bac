/*
 * Walks the maintenance plan of the synced shipped data (plan 1 on device 111, nine steps) with
 * host commands, and checks several behaviours. Each control is rated, optional steps may be
 * skipped and mandatory ones not, going back restores given answers, and exiting asks first and
 * releases the screen-on state. Other tests check what the object page sends: the report's tasks,
 * values and only the current page's photo, or an outbox entry when sending fails. OpenPlan is the
 * common start: a synced app at home, an optional SQL change to the synced data, then navigation
 * to the plan. Ratings are read from the text each command's rendered screen contains.
 */
using System.Text.Json;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Stoercode.API;
using Stoercode.GUI;
using Stoercode.Host;
using Stoercode.Logic.HelperClasses;
using Stoercode.Server;
using Xunit;

namespace Stoercode.Tests;

/// <summary>
///     Jobs 18 and 19: the maintenance plan of the server's data (plan 1 on device 111, steps 1-9 with one control type each)
///     and its report.
/// </summary>
public class WartungsplanTests
{
    /// <summary>
    /// The three rating texts a step shows for a right, a wrong and a missing answer.
    /// </summary>
    const string Ok = "Ergebnis OK", Wrong = "Ergebnis falsch", Expected = "Antwort erwartet";
    /// <summary>
    /// The send and exit buttons carry only icon-font glyphs as text, so commands name them by
    /// these characters.
    /// </summary>
    const string SendButton = "\uf1d8", ExitButton = "\uf35d";

    /// <summary>Opens the plan as the device page's plan button does, after running <paramref name="sql"/> on the synced data.</summary>
    static AppHost OpenPlan(string sql = null)
    {
        // The plan's tables exist only after a sync, which StartAtHome performs.
        var host = TestApp.StartAtHome();
        if (sql != null)
            host.OnUi(() =>
            {
                // The SQL runs on the database file before the plan opens, so the plan loads the
                // changed rows.
                using var db = new SQLite.SQLiteConnection(TestApp.Service<IFileHelper>().GetLocalFilePath("StoercodeDB.db"));
                db.Execute(sql);
            });
        host.OnUiAsync(() =>
        {
            // The plan id is queried for device 111 before navigating, as the device page's plan
            // button does; its result is not used here.
            TestApp.Service<IDatabaseConnection>().GetLocalTable().GetWartungsplanIdVisible(111);
            return TestApp.Service<INavigator>().NavigateToAsync(INavigator.NavigatableViewModel.Wartungsplan);
        }).Wait();
        host.WaitForIdle();
        return host;
    }

    /// <summary>
    /// Passes when the screen returned by the command contains the expected rating text.
    /// </summary>
    static void Rated(AppHost host, string command, string status) => Assert.Contains(status, host.Do(command));

    /// <summary>Answers every mandatory step right, skips the optional ones and confirms the last step.</summary>
    static string WalkToObjectPage(AppHost host)
    {
        // Step 1 is a hint, steps 2 and 6 are optional and skipped, and steps 3 to 9 get the
        // answers rated right in the test below.
        foreach (var command in new[]
                 {
                     "tap Weiter", "tap Überspringen", "check Sichtprüfung", "tap Weiter", "check Brenner", "check Wärmetauscher",
                     "tap Weiter", "check Ohne", "tap Weiter", "tap Überspringen", "type Wert = 2", "tap Weiter", "slide 2 = 9",
                     "tap Weiter", "pick Auswahl = Sauber", "tap Weiter",
                 })
            host.Do(command);
        // Finishing the last step asks whether to send the report; answering Weiter opens the
        // object page.
        Assert.Contains("Bericht senden?", host.DialogText);
        var screen = host.Do("answer Weiter");
        Assert.Contains("WartungsplanObjectPage", screen);
        return screen;
    }

    [Fact]
    public void PlanRatesEveryControlSkipsOnlyOptionalStepsRestoresOnBackAndExitsOnConfirm()
    {
        using var host = OpenPlan();
        var screen = host.Render();
        Assert.Contains("Jährliche Wartung Gas-Brennwertgerät", screen);
        Assert.Contains("Arbeitsschritt 1 von 9", screen);
        Assert.Contains("Gerät spannungsfrei schalten und Gasabsperrhahn schließen.", screen);
        Assert.Contains("Beachten und weiter", screen);

        Assert.Contains("Arbeitsschritt 2 von 9", host.Do("tap Weiter"));
        host.Do("tap Hilfe");
        Assert.Contains("z. B. Keller, Heizraum links", host.DialogText);
        host.Do("answer OK");
        Assert.Contains("Arbeitsschritt 3 von 9", host.Do("tap Überspringen"));
        // A screen starting with this marker shows the tap did not advance: mandatory step 3 can
        // neither be skipped nor left unanswered.
        Assert.StartsWith("! [", host.Do("tap Überspringen"));
        Assert.StartsWith("! [", host.Do("tap Weiter"));

        Rated(host, "check Sichtprüfung", Ok);
        Rated(host, "uncheck Sichtprüfung", Wrong);
        Rated(host, "check Sichtprüfung", Ok);
        Assert.Contains("Arbeitsschritt 4 von 9", host.Do("tap Weiter"));
        Assert.StartsWith("! [", host.Do("tap Weiter"));
        // Step 4 is right only with both cleaning boxes checked and the replacement box unchecked;
        // any other combination rates Wrong.
        Rated(host, "check Gerät ausgetauscht", Wrong);
        Rated(host, "check Brenner", Wrong);
        Rated(host, "check Wärmetauscher", Wrong);
        Rated(host, "uncheck Gerät ausgetauscht", Ok);
        host.Do("tap Weiter");
        Rated(host, "check Leicht", Wrong);
        Rated(host, "check Ohne", Ok);
        host.Do("tap Weiter");
        Rated(host, "type Befund = verstopft", Wrong);
        Rated(host, "type Befund = frei", Ok);
        host.Do("tap Weiter");
        Rated(host, "type Wert = 3", Wrong);
        // A decimal comma is accepted, and 1,5 lies within the step's allowed value while 3 does
        // not.
        Rated(host, "type Wert = 1,5", Ok);
        host.Do("tap Weiter");
        Rated(host, "slide 2 = 12", Wrong);
        Rated(host, "slide 2 = 9", Ok);
        Assert.Contains("Arbeitsschritt 9 von 9", host.Do("tap Weiter"));
        Rated(host, "pick Auswahl = Verschmutzt", Wrong);
        Rated(host, "pick Auswahl = Sauber", Ok);

        // Each Zurück shows the earlier step with its answer and rating restored, here the slider
        // still at 9 within 0..15.
        screen = host.Do("tap Zurück");
        Assert.Contains("slider 9 (0..15)", screen);
        Assert.Contains("Wert: 9 %", screen);
        Assert.Contains(Ok, host.Do("tap Zurück"));
        Assert.Contains("= \"frei\"", host.Do("tap Zurück"));
        Assert.Contains("(*) \"Ohne Ablagerungen\"", host.Do("tap Zurück"));
        screen = host.Do("tap Zurück");
        Assert.Contains("[x] \"Brenner gereinigt\"", screen);
        Assert.Contains("[x] \"Wärmetauscher gereinigt\"", screen);
        Assert.Contains("[ ] \"Gerät ausgetauscht\"", screen);
        Assert.Contains(Ok, screen);
        Assert.Contains("[x] \"Sichtprüfung ohne Befund\"", host.Do("tap Zurück"));

        host.Do("tap Beenden");
        Assert.Contains("Wartungsplan abbrechen?", host.DialogText);
        // Declining the exit dialog stays on step 3, reached by six steps back from step 9, and
        // keeps the screen on.
        Assert.Contains("Arbeitsschritt 3 von 9", host.Do("answer Nein"));
        Assert.True(DeviceDisplay.Current.KeepScreenOn);
        host.Do("tap Beenden");
        Assert.Contains("Wartungsplan abbrechen?", host.DialogText);
        Assert.DoesNotContain("WartungsplanPage", host.Do("answer Ja"));
        // Leaving the plan releases the keep-screen-on state.
        Assert.False(DeviceDisplay.Current.KeepScreenOn);
    }

    [Fact]
    public void ObjectPageSendsEveryTaskWithSollIstAndCheckAndOnlyItsOwnPhotos()
    {
        using var host = OpenPlan();
        var oldPhoto = Path.GetTempFileName();
        File.WriteAllBytes(oldPhoto, [1, 2, 3]);
        // A photo set before the walk belongs to no object page, so the report must not carry it.
        CameraPictureStore.Instance.SetFilePath1(oldPhoto);
        WalkToObjectPage(host);
        // The first object page's view model is kept to show later that a photo set on the second
        // page does not reach it.
        var leftPage = (WartungsplanObjectPageViewModel)host.CurrentPage.BindingContext;
        Assert.Contains("Arbeitsschritt 9 von 9", host.Do("back"));
        // Goes back through steps 7 and 8 and forward again, re-picks step 9 and confirms, opening
        // a second object page.
        foreach (var command in new[] { "tap Zurück", "tap Zurück", "tap Weiter", "tap Weiter", "pick Auswahl = Sauber", "tap Weiter", "answer Weiter" })
            host.Do(command);

        host.Do("type Objektbezeichnung = Heizraum Müller");
        var photo = Path.GetTempFileName();
        File.WriteAllBytes(photo, [4, 5, 6]);
        host.OnUi(() => CameraPictureStore.Instance.SetFilePath2(photo));
        host.WaitForIdle();
        // The current page shows the new photo as a stream image, while the page left earlier did
        // not pick it up.
        Assert.IsType<StreamImageSource>(((WartungsplanObjectPageViewModel)host.CurrentPage.BindingContext).FilePath2);
        Assert.IsNotType<StreamImageSource>(leftPage.FilePath2);
        // The inbox count before sending lets the wait below recognise the new entry.
        var sent = StubServer.ReadInbox(TestApp.Inbox).Count;
        host.Do("tap " + SendButton);
        Assert.True(host.WaitUntil(s => s.StartsWith("== NavigationElementPage") && StubServer.ReadInbox(TestApp.Inbox).Count > sent, TimeSpan.FromSeconds(10)), host.Render());

        var (fields, photos) = (StubServer.ReadInbox(TestApp.Inbox).Last().Fields, StubServer.ReadInbox(TestApp.Inbox).Last().Attachments);
        Assert.Equal("sendWP", fields["action"]);
        // Only attachment att02 arrives, the photo set on this page; the earlier photo 1 is not
        // sent.
        Assert.Equal(["att02"], photos.Keys);
        Assert.Equal([4, 5, 6], photos["att02"]);
        var report = JsonDocument.Parse(fields["json"]).RootElement;
        Assert.Equal(1, report.GetProperty("wpid").GetInt32());
        Assert.Equal("Heizraum Müller", report.GetProperty("objekt").GetString());
        var tasks = report.GetProperty("tasks").EnumerateArray().ToDictionary(t => t.GetProperty("taskid").GetInt32());
        // Tasks 103 to 109 appear; 101 and 102, the hint and the skipped optional step 2, do not.
        Assert.Equal(new[] { 103, 104, 105, 106, 107, 108, 109 }, tasks.Keys.Order());
        // Task 106, optional step 6 that was skipped, has check 2; each other task has check 1 and
        // a non-empty soll.
        Assert.Equal(2, tasks[106].GetProperty("check").GetInt32());
        Assert.All(tasks.Values.Where(t => t.GetProperty("taskid").GetInt32() != 106), t =>
        {
            Assert.Equal(1, t.GetProperty("check").GetInt32());
            Assert.NotEqual("", t.GetProperty("soll").GetString());
        });
        Assert.Equal("[Sichtprüfung ohne Befund][1]", tasks[103].GetProperty("ist").GetString());
        // Checkbox answers list each box as [label][1 or 0], joined by |, so the unchecked
        // replacement box appears as [0].
        Assert.StartsWith("[Brenner gereinigt][1]|[Wärmetauscher gereinigt][1]|[Gerät ausgetauscht][0]", tasks[104].GetProperty("ist").GetString());
        Assert.Equal("[Ohne Ablagerungen][1]", tasks[105].GetProperty("ist").GetString());
        Assert.Equal("2 bar", tasks[107].GetProperty("ist").GetString());
        Assert.Equal("9 %", tasks[108].GetProperty("ist").GetString());
        Assert.Equal("Sauber", tasks[109].GetProperty("ist").GetString());
    }

    [Fact]
    public void FailedSendGoesToTheOutboxAndCancelAsksFirst()
    {
        using var host = OpenPlan();
        WalkToObjectPage(host);
        host.Do("tap " + ExitButton);
        Assert.Contains("Wartungsplan abbrechen?", host.DialogText);
        Assert.Contains("WartungsplanObjectPage", host.Do("answer Nein"));

        // With the server stopped the send fails, and the report is kept in the outbox with a
        // dialog saying so.
        TestApp.StopServer();
        try
        {
            host.Do("tap " + SendButton);
            Assert.True(host.WaitUntil(_ => host.DialogText?.Contains("Postausgang") == true, TimeSpan.FromSeconds(10)), host.Render());
            Assert.Contains("NavigationElementPage", host.Do("answer OK"));
            Assert.Equal(1, host.OnUi(() => TestApp.Service<IDatabaseConnection>().GetLocalTable().GetWartungsplanReportCount()));
        }
        finally
        {
            // The server is restarted even on failure so later tests in the process find it
            // running.
            TestApp.StartServer();
        }
    }

    [Fact]
    public void HintStepWithoutControlValuesLoadsAndGoesOnAndBack()
    {
        // Task 101 belongs to the hint step; emptying its ControlValues checks that the step still
        // loads and navigates.
        using var host = OpenPlan("UPDATE WartungsplanTask SET ControlValues = '' WHERE Id = 101");
        Assert.Contains("Arbeitsschritt 1 von 9", host.Render());
        Assert.Contains("Arbeitsschritt 2 von 9", host.Do("tap Weiter"));
        Assert.Contains("Arbeitsschritt 1 von 9", host.Do("tap Zurück"));
        Assert.Contains("Arbeitsschritt 2 von 9", host.Do("tap Weiter"));
    }

    [Theory]
    [InlineData(2, "type Aufstellort = Keller|" + Expected)]
    [InlineData(3, "check Sichtprüfung|" + Ok, "uncheck Sichtprüfung|" + Wrong)]
    [InlineData(4, "check Brenner|" + Wrong, "check Wärmetauscher|" + Ok, "uncheck Brenner|" + Wrong, "uncheck Wärmetauscher|" + Expected)]
    [InlineData(5, "check Stark|" + Wrong, "check Ohne|" + Ok, "check Leicht|" + Wrong, "check Ohne|" + Ok)]
    [InlineData(6, "type Befund = \" DICHT \"|" + Ok, "type Befund = frei, dicht|" + Wrong, "type Befund = |" + Expected)]
    [InlineData(7, "type Wert = 1|" + Ok, "type Wert = 0,9|" + Wrong, "type Wert = 2|" + Ok, "type Wert = 2.1|" + Wrong)]
    [InlineData(8, "slide 2 = 8|" + Ok, "slide 2 = 7.5|" + Wrong, "slide 2 = 10|" + Ok, "slide 2 = 10.5|" + Wrong)]
    [InlineData(9, "pick Auswahl = Undicht|" + Wrong, "pick Auswahl = Sauber|" + Ok)]
    public void RatingRulesPerControlType(int step, params string[] answers)
    {
        using var host = OpenPlan();
        var page = host.CurrentPage;
        host.OnUi(() =>
        {
            ((WartungsplanPageViewModel)page.BindingContext).SelectIndex = step - 1;
            TestApp.Service<ILogicController>().IndexClick("next");
        });
        Assert.Contains($"Arbeitsschritt {step} von 9", host.Do("show"));
        foreach (var answer in answers)
            Rated(host, answer.Split('|')[0], answer.Split('|')[1]);
    }
}
