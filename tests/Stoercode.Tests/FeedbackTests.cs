/*
 * Drives the feedback form end to end through an AppHost. Each test starts at the home page, adds
 * breadcrumb entries and navigates to Codes, then types, taps and answers dialogs by their visible
 * labels and checks what reached the stub server's inbox. Photos are generated as solid-colour
 * PNGs and compared by their centre pixel after the app re-encodes them. Voice memos are driven by
 * invoking the recorder controller's private steps through reflection. TestApp.StopServer and
 * StartServer switch the app between offline and online. Inbox counts are read before an action so
 * that only the newest entries are checked.
 */
using System.Reflection;
using Microsoft.Maui.Controls;
using SkiaSharp;
using Stoercode.API;
using Stoercode.GUI;
using Stoercode.Host;
using Stoercode.Logic;
using Stoercode.Logic.HelperClasses;
using Stoercode.Server;
using Xunit;

namespace Stoercode.Tests;

/// <summary>Jobs 17 (feedback with photos and voice memo) and 20 (outbox), started from the home page.</summary>
public class FeedbackTests
{
    /// <summary>
    /// Breadcrumbs as the device pages push them: the three "#:i&gt;" entries fill Hersteller,
    /// Gerätetyp and Modell, and the "#:e&gt;" entry fills Fehlercode. With no fourth "#:i&gt;"
    /// entry, the mail text reports "Version: keine Angabe".
    /// </summary>
    static readonly string[] DeviceCrumbs = ["#:i>Calorix", "#:i>Gas-Brennwertgeräte", "#:i>ecoCondens 246", "#:e>F28"];

    [Fact]
    public void FeedbackWithTextsAndTwoPhotosArrivesAtTheServer()
    {
        using var host = OpenForm(DeviceCrumbs);
        host.Do("type Grund = Falsche Ursache");
        host.Do("type Bemerkung = Zündelektrode verschlissen");
        // Slot 0 is sent as att01 and slot 1 as att02.
        PickPhoto(host, 0, Photo("rot.png", SKColors.Red));
        PickPhoto(host, 1, Photo("blau.png", SKColors.Blue));

        var report = Send(host);

        Assert.Equal("Feedback zur Störcode-App: Falsche Ursache", report.Fields["summary"]);
        Assert.StartsWith("Hersteller: Calorix\nGerätetyp: Gas-Brennwertgeräte\nModell: ecoCondens 246\nVersion: keine Angabe\nFehlercode: F28\n\nBemerkung:\nZündelektrode verschlissen", report.Fields["mailtext"]);
        Assert.Equal("1.0.0", report.Fields["version"]);
        Assert.Equal(SKColors.Red, CentreColour(report.Attachments["att01"]));
        Assert.Equal(SKColors.Blue, CentreColour(report.Attachments["att02"]));
        // Only the two photo attachments are sent; without a recorded memo there is no att06.
        Assert.Equal(new[] { "att01", "att02" }, report.Attachments.Keys.Order());
    }

    [Fact]
    public void FailedFeedbackGoesToTheOutboxAndIsResentWhenTheServerIsBack()
    {
        using var host = OpenForm(DeviceCrumbs);
        // The header view model is cast to its class to read BadgeCounter, and it is captured once
        // so that both badge checks look at the same instance.
        var header = host.OnUi(() => (MainTemplateViewModel)TestApp.Service<IMainTemplateViewModel>());
        host.Do("type Bemerkung = Bitte nachreichen");
        host.Do("tap Feedback senden");
        // The server is stopped after the form has passed its online check but before "Senden" is
        // confirmed, so the send itself fails and the report is stored instead.
        TestApp.StopServer();
        host.Do("answer Senden");
        Assert.Contains("Sie wurden im Postausgang gespeichert.", host.DialogText);
        Assert.Equal(1, header.BadgeCounter);
        Assert.Contains("NavigationElementPage ==", host.Do("answer OK"));
        var logic = TestApp.Service<ILogicController>();

        // A retry while the server is still down leaves the report in the outbox, so the count
        // stays at 1.
        host.OnUiAsync(logic.TransferAllReportsFromDBAsync).Wait();
        Assert.Equal(1, host.OnUi(logic.CountNonSendInformations));

        var before = StubServer.ReadInbox(TestApp.Inbox).Count;
        TestApp.StartServer();
        host.OnUiAsync(logic.TransferAllReportsFromDBAsync).Wait();
        // Waits for idle so that the badge update that follows a successful resend has run.
        host.WaitForIdle();

        Assert.Equal(0, host.OnUi(logic.CountNonSendInformations));
        Assert.Equal(0, header.BadgeCounter);
        var inbox = StubServer.ReadInbox(TestApp.Inbox);
        Assert.Equal(before + 1, inbox.Count);
        // inbox[^1] is the newest entry, the resent report.
        Assert.Contains("Bemerkung:\nBitte nachreichen", inbox[^1].Fields["mailtext"]);
    }

    [Theory]
    [InlineData("", true, "Bemerkung fehlt")]
    [InlineData("", false, "Sie sind offline")]
    [InlineData("Text", false, "Sie sind offline")]
    public void FeedbackIsOnlySentOnlineAndWithARemark(string remark, bool serverRunning, string alert)
    {
        using var host = OpenForm(DeviceCrumbs);
        host.Do($"type Bemerkung = {remark}");
        // The cases show that the offline check wins over the missing remark: an empty remark with
        // the server stopped still gets "Sie sind offline".
        if (!serverRunning)
            TestApp.StopServer();

        var before = StubServer.ReadInbox(TestApp.Inbox).Count;

        Assert.Contains($"-- alert: {alert} --", host.Do("tap Feedback senden"));
        host.Do("answer OK");
        // A refused send leaves the inbox count unchanged.
        Assert.Equal(before, StubServer.ReadInbox(TestApp.Inbox).Count);
        // Restarts the server for the tests that follow; this line is not reached if an assertion
        // above fails.
        TestApp.StartServer();
    }

    [Theory]
    [InlineData("#:i>Calorix|#:i>Gas-Brennwertgeräte|#:i>ecoCondens 246|#:e>F28", "Calorix*", "Gas-Brennwertgeräte*", "ecoCondens 246*", "", "F28*")]
    [InlineData("#:i>Heizwerk Nord|#:i>Öl-Brennwertkessel|#:i>OBK 20|#:i>Baureihe 2|#:e>A01", "Heizwerk Nord*", "Öl-Brennwertkessel*", "OBK 20*", "Baureihe 2*", "A01*")]
    [InlineData("#:i>Thermalux|DataItemDetailPage", "Thermalux*", "", "", "", "")]
    public void BreadcrumbPrefillsTheFormReadOnly(string crumbs, string hersteller, string typ, string modell, string version, string fehlercode)
    {
        // A trailing '*' marks a field that is expected to be read-only. For example, "Calorix*"
        // must render as entry "Hersteller" = "Calorix" (read-only), while "" must render as an
        // empty, editable entry. In the third case the detail-page crumb has no "#:" prefix, so
        // only Hersteller is filled.
        string[] fields = [hersteller, typ, modell, version, fehlercode];
        using var host = OpenForm(crumbs.Split('|'));
        var screen = host.Render();

        string[] names = ["Hersteller", "Gerätetyp", "Modell", "Version", "Fehlercode"];
        for (var i = 0; i < 5; i++)
            Assert.Contains($"entry \"{names[i]}\" = \"{fields[i].TrimEnd('*')}\"{(fields[i].EndsWith('*') ? " (read-only)" : "")}\n", screen);
    }

    [Fact]
    public void ReplacingAPhotoAsksFirstAndSendsTheNewOne()
    {
        using var host = OpenForm(DeviceCrumbs);
        host.Do("type Bemerkung = Neues Foto");
        PickPhoto(host, 0, Photo("rot.png", SKColors.Red));

        // Tapping a slot that already holds a photo asks before replacing it.
        Assert.Contains("-- alert: Bild ändern? --", host.Do($"tap {Slot(host, 0)}"));
        host.Do("answer Ändern");
        host.Do("answer Gespeichertes Bild");
        host.Do($"file {Photo("gruen.png", SKColors.Lime)}");

        // The replacement, not the first photo, is what is sent as att01.
        Assert.Equal(SKColors.Lime, CentreColour(Send(host).Attachments["att01"]));
    }

    [Fact]
    public void RecordedVoiceMemoIsPlayedAndSent()
    {
        using var host = OpenForm(DeviceCrumbs);
        host.Do("type Bemerkung = Hören Sie selbst");
        Record(host);
        // Records for 1.5 seconds so that the timer shows a non-zero time once recording stops.
        Thread.Sleep(1500);
        Assert.DoesNotContain("00:00", host.Do("tap Stopp"));

        BehindPermissionCheck(host, "SetParameterBeforePlaying", "StartPlayingAndTimer");
        Assert.True(host.OnUi(TestApp.Service<IRecorder>().IsPlayerRunning));
        Assert.Contains("\"Stopp\"\n", host.Render());

        // att06 holds the memo. In the ISO base media format used by 3GP, bytes 4 to 11 hold the
        // "ftyp" box type and the major brand, here 3gp4.
        Assert.Equal("ftyp3gp4"u8.ToArray(), Send(host).Attachments["att06"][4..12]);
    }

    [Fact]
    public void AMemoRecordedAfterPlayingTheFirstIsFinished()
    {
        using var host = OpenForm(DeviceCrumbs);
        Record(host);
        host.Do("tap Stopp");
        BehindPermissionCheck(host, "SetParameterBeforePlaying", "StartPlayingAndTimer");
        // Waits until playback has ended and the button reads "Abspielen" again, so that the
        // second recording starts from an idle player.
        Assert.True(host.WaitUntil(s => s.Contains("\"Abspielen\"\n"), TimeSpan.FromSeconds(10)), host.Render());

        Record(host);
        host.Do("tap Stopp");

        Assert.False(host.OnUi(TestApp.Service<IRecorder>().IsRecorderRunning));
    }

    [Fact]
    public void ALeftFormNoLongerFollowsThePhotosOfTheNext()
    {
        using var host = OpenForm(DeviceCrumbs);
        // Keeps the first form's view model. After going back and opening a new form, a photo
        // picked there must leave that left form's FilePath1 as the same reference.
        var left = (CodesPageViewModel)host.CurrentPage!.BindingContext;
        host.Do("back");
        host.OnUiAsync(() => TestApp.Service<INavigator>().NavigateToAsync(INavigator.NavigatableViewModel.Codes)).Wait();
        host.WaitForIdle();
        var shown = host.OnUi(() => left.FilePath1);

        PickPhoto(host, 0, Photo("rot.png", SKColors.Red));
        host.WaitForIdle();

        Assert.Same(shown, host.OnUi(() => left.FilePath1));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void DeletedVoiceMemoAndAnEarlierFormsMemoAndReasonAreNotSent(bool newForm)
    {
        using var host = OpenForm(DeviceCrumbs);
        host.Do("type Grund = Alter Grund");
        Record(host);
        host.Do("tap Stopp");
        // newForm leaves the form and opens a new one, which must start with an empty Grund.
        // Otherwise the memo is deleted on the same form, which keeps its reason.
        if (newForm)
        {
            host.Do("back");
            host.OnUiAsync(() => TestApp.Service<INavigator>().NavigateToAsync(INavigator.NavigatableViewModel.Codes)).Wait();
            Assert.Contains("entry \"Grund\" = \"\"", host.Render());
        }
        else
            host.Do("tap Löschen");
        Assert.True(host.WaitUntil(s => s.StartsWith("== CodesPage"), TimeSpan.FromSeconds(10)), host.Render());
        host.Do("type Bemerkung = Ohne Sprachnachricht");

        var report = Send(host);

        // An empty Grund is sent as "keine Angabe".
        Assert.Equal("Feedback zur Störcode-App: " + (newForm ? "keine Angabe" : "Alter Grund"), report.Fields["summary"]);
        Assert.False(report.Attachments.ContainsKey("att06"));
    }

    [Fact]
    public void FormOpenedWithAFilledOutboxOffersToSendIt()
    {
        using var host = TestApp.StartAtHome();
        // Writes a report straight into the local outbox table, bypassing the form.
        host.OnUi(() => TestApp.Service<IDatabaseConnection>().GetLocalTable().InsertReportData("Betreff", "Gespeichert", "", "", "", "", "", "", "1.0.0"));
        var before = StubServer.ReadInbox(TestApp.Inbox).Count;

        host.OnUiAsync(() => TestApp.Service<INavigator>().NavigateToAsync(INavigator.NavigatableViewModel.Codes)).Wait();
        // Opening the form with a filled outbox asks whether to send the stored data.
        Assert.True(host.WaitUntil(s => s.Contains("-- alert: Es sind noch Daten im Postausgang? --"), TimeSpan.FromSeconds(10)), host.Render());
        host.Do("answer Ja");

        Assert.True(host.WaitUntil(_ => StubServer.ReadInbox(TestApp.Inbox).Count == before + 1, TimeSpan.FromSeconds(10)));
        Assert.Equal("Gespeichert", StubServer.ReadInbox(TestApp.Inbox)[^1].Fields["mailtext"]);
        host.WaitForIdle();
        Assert.Equal(0, host.OnUi(TestApp.Service<ILogicController>().CountNonSendInformations));
    }

    #region Helpers

    /// <summary>The home page, then the feedback form as the device pages open it: their breadcrumb, then Codes.</summary>
    static AppHost OpenForm(IEnumerable<string> crumbs)
    {
        var host = TestApp.StartAtHome();
        host.OnUiAsync(async () =>
        {
            foreach (var crumb in crumbs)
                TestApp.Service<INavigationInfo>().AddBreadCrump(crumb);
            await TestApp.Service<INavigator>().NavigateToAsync(INavigator.NavigatableViewModel.Codes);
        }).Wait();
        // Waits for idle so that the returned host already shows the settled form.
        host.WaitForIdle();
        return host;
    }

    static string Photo(string name, SKColor colour)
    {
        // Each photo gets its own new temporary subdirectory, so file names such as "rot.png" can
        // repeat without clashing. The image is a 64×48 bitmap filled with one colour and saved as
        // a PNG.
        var path = Path.Combine(Directory.CreateTempSubdirectory("stoercode-photos").FullName, name);
        using var bitmap = new SKBitmap(64, 48);
        bitmap.Erase(colour);
        using var data = SKImage.FromBitmap(bitmap).Encode(SKEncodedImageFormat.Png, 100);
        File.WriteAllBytes(path, data.ToArray());
        return path;
    }

    static SKColor CentreColour(byte[] jpeg)
    {
        using var bitmap = SKBitmap.Decode(jpeg);
        var c = bitmap.GetPixel(bitmap.Width / 2, bitmap.Height / 2);
        // Rounds each channel down to a multiple of 17 so that small compression errors vanish.
        // For example, 254 gives 254/16 = 15 and 15×17 = 255, while 3 gives 0. The solid colours
        // used here survive this rounding unchanged.
        return new SKColor((byte)(c.Red / 16 * 17), (byte)(c.Green / 16 * 17), (byte)(c.Blue / 16 * 17));
    }

    /// <summary>
    /// Returns the tap-target number of the index-th rendered Image. Photo slots are found only by
    /// this order, so an extra Image rendered before them would shift the indexes.
    /// </summary>
    static int Slot(AppHost host, int index) => host.RenderScreen().Targets.Where(t => t.Element is Image).ElementAt(index).Number;

    /// <summary>
    /// Chooses the stored-image source, then answers the file picker with the given path.
    /// </summary>
    static void PickPhoto(AppHost host, int slot, string path)
    {
        host.Do($"tap {Slot(host, slot)}");
        host.Do("answer Gespeichertes Bild");
        host.Do($"file {path}");
    }

    /// <summary>
    /// Waits up to 10 seconds for a new inbox entry and fails with the rendered screen as its
    /// message; the newest entry is returned.
    /// </summary>
    static InboxReport Send(AppHost host)
    {
        var before = StubServer.ReadInbox(TestApp.Inbox).Count;
        host.Do("tap Feedback senden");
        host.Do("answer Senden");
        Assert.True(host.WaitUntil(_ => StubServer.ReadInbox(TestApp.Inbox).Count > before, TimeSpan.FromSeconds(10)), host.Render());
        return StubServer.ReadInbox(TestApp.Inbox)[^1];
    }

    /// <summary>
    /// The recorder's steps after Permissions.CheckStatusAsync, which the net10.0 build of Essentials does not implement.
    /// </summary>
    static void BehindPermissionCheck(AppHost host, params string[] steps)
    {
        // The recorder is resolved by its interface, but the methods are looked up on
        // RecorderPlayerController, so the service must be that class. If a method is renamed,
        // GetMethod returns null and the call throws. The steps run in the given order on the UI
        // thread.
        var recorder = TestApp.Service<IRecorderPlayer>();
        foreach (var step in steps)
            host.OnUi(() => typeof(RecorderPlayerController).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(recorder, null));
    }

    static void Record(AppHost host) => BehindPermissionCheck(host, "SetParameterBeforeRecording", "StartRecordingProcess");

    #endregion
}
