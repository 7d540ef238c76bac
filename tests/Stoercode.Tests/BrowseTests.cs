/*
 * Each test starts its own AppHost at the home page with TestApp.StartAtHome and disposes it at
 * the end. Steps are host.Do commands ("tap", "pick", "type", "submit", "answer", "back"), each
 * returning the screen as text. App state is seeded or read through TestApp.Service inside
 * host.OnUi. The private helpers turn that text into values the asserts compare: Walk taps a path
 * of labels, Search runs the header search, ListOf joins a screen's item labels and Crumbs copies
 * the breadcrumb.
 */
using System.Collections.ObjectModel;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Stoercode.API;
using Stoercode.Datatypes;
using Stoercode.Host;
using Stoercode.Logic;
using Stoercode.Persistence;
using Xunit;

namespace Stoercode.Tests;

/// <summary>
///     Behind the licence check, from the home page: the tree of manufacturers and devices, a device's fault codes and
///     footer, the detail page, documents, the header's search and the debug page.
/// </summary>
public class BrowseTests
{
    /// <summary>
    /// Labels of two buttons, given as the glyph characters they show, since host.Do taps a control
    /// by the text it shows.
    /// </summary>
    const string Feedback = "\uf27a", Share = "\uf1e0";
    /// <summary>
    /// Label path from the home page down to the ecoCondens 246 device, passed as Walk's params
    /// array.
    /// </summary>
    static readonly string[] Ecocondens246 = ["Calorix", "Gas-Brennwertgeräte", "ecoCondens 246"];

    /// <summary>
    /// Renders first, so with no labels, or only empty ones, the current screen is returned. Empty
    /// labels are skipped so the theories can pass "" to stay at home. Each tap's screen replaces
    /// the last, so the result is the screen after the final tap.
    /// </summary>
    static string Walk(AppHost host, params string[] labels)
    {
        var screen = host.Render();
        foreach (var label in labels.Where(label => label != ""))
            screen = host.Do("tap " + label);
        return screen;
    }

    /// <summary>
    /// Copies the breadcrumb on the UI thread. Entries read "#:i&gt;" plus a tree label or
    /// "#:e&gt;" plus a fault code, as the tests below assert.
    /// </summary>
    static List<string> Crumbs(AppHost host) => host.OnUi(() => TestApp.Service<INavigationInfo>().GetBreadCrump().ToList());

    /// <summary>
    ///     The header's search: opens the search bar, picks the filter, types and submits; returns the result page (once its
    ///     count toast is gone) or the screen with the no-hit alert.
    /// </summary>
    static string Search(AppHost host, string filter, string term)
    {
        // Taps Suche only when the bar is not already open, so a second search on the same page
        // does not close it again.
        if (!host.Render().Contains("(search)"))
            host.Do("tap Suche");
        host.Do("pick Filter = " + filter);
        host.Do("type Suchen = " + term);
        host.Do("submit Suchen");
        // Ends on either outcome, a dialog (the no-hit alert) or the result page. On timeout the
        // failure message is the rendered screen.
        Assert.True(host.WaitUntil(s => host.Dialog != null || s.StartsWith("== SearchResultPage"), TimeSpan.FromSeconds(10)), host.Render());
        return host.Render();
    }

    /// <summary>
    /// For each item line, takes the text in its first quotes, splits it on " | ", drops parts
    /// rendered as "&lt;U+...&gt;" code points and keeps the last part; e.g. item "&lt;U+F105&gt; |
    /// Calorix" gives Calorix. Labels are joined by "|", and a screen without items gives "".
    /// </summary>
    static string ListOf(string screen) =>
        string.Join("|", screen.Split('\n').Where(line => line.Contains("] item ")).Select(line => line.Split('"')[1].Split(" | ").Where(part => !part.StartsWith("<U+")).Last()));

    #region Jobs

    [Fact]
    public void HomePageShowsTheManufacturersAndWalksDownToADevice()
    {
        using var host = TestApp.StartAtHome();

        // The home page lists the manufacturers in this order; the second Walk continues from
        // Calorix, where the first one stopped.
        Assert.Equal("Calorix|Heizwerk Nord|Thermalux", ListOf(host.Render()));
        Assert.Equal("Gas-Brennwertgeräte|Wärmepumpen", ListOf(Walk(host, "Calorix")));
        Assert.StartsWith("== ErrorcodePage ==", Walk(host, "Gas-Brennwertgeräte", "ecoCondens 246"));
        // One crumb per level walked, each marked "#:i>".
        Assert.Equal(["#:i>Calorix", "#:i>Gas-Brennwertgeräte", "#:i>ecoCondens 246"], Crumbs(host));
    }

    [Fact]
    public void DevicePageListsItsFaultCodesAndOpensItsFooterEntries()
    {
        using var host = TestApp.StartAtHome();

        var device = Walk(host, Ecocondens246);
        // The device page lists its fault codes. Each footer entry opens a web page with text from
        // the data, and Zurück returns to the device.
        Assert.Equal("F22|F28|F29|F75", ListOf(device));
        Assert.Contains("button \"Wartungsplan\"", device);
        Assert.Contains("web: Calorix Service-Hotline Telefon: 0123 4567-100", host.Do("tap Hotline"));
        host.Do("tap Zurück");
        Assert.Contains("web: Fachhandwerkerebene ecoCondens Code: 17", host.Do("tap Zugangscodes"));
        host.Do("tap Zurück");
        Assert.Contains("web: Zündelektrode ecoCondens Art.-Nr. CX-0020-1234", host.Do("tap Ersatzteile"));
        host.Do("tap Zurück");
        Assert.Contains("web: Hinweis Zündelektrode Ab Baujahr 2019", host.Do("tap Meldungen"));
        host.Do("tap Zurück");
        Assert.Contains("> WartungsplanPage]", host.Do("tap Wartungsplan"));
        // Opening the plan records the device's plan, Id 1 in the test data.
        Assert.Equal(1, host.OnUi(() => TestApp.Service<IWartungsplanInfo>().GetWartungsplanId()));
        // "back" is the phone's back button, not the page's Zurück.
        host.Do("back");
        Assert.Contains("> CodesPage]", host.Do("tap Feedback"));
    }

    [Fact]
    public void FaultCodeDetailShowsTheDecryptedTextAndSharesIt()
    {
        using var host = TestApp.StartAtHome();
        Walk(host, Ecocondens246);

        var detail = host.Do("tap F22");

        // The detail page shows the fault code's Content, decrypted, in a web view.
        Assert.Contains("web: Wassermangel Anlagendruck zu gering. Anlage auf 1,5 bar befüllen und auf Undichtigkeiten prüfen.", detail);
        // Opening a fault code adds an "#:e>" crumb after the device's path.
        Assert.Equal("#:e>F22", Crumbs(host).Last());
        host.Do("tap " + Share);
        // The shared title joins the walked path and the code with " - ", and the shared text is
        // the detail's plain text.
        Assert.Contains("share \"Calorix - Gas-Brennwertgeräte - ecoCondens 246 - F22\": \"Wassermangel Anlagendruck zu gering. Anlage auf 1,5 bar befüllen und auf Undichtigkeiten prüfen.\"", host.Events);
        host.Do("tap Zurück");
        // Reopening after Zurück shows the same text again.
        Assert.Contains("web: Wassermangel", host.Do("tap F22"));
        Assert.Contains("> CodesPage]", host.Do("tap " + Feedback));
    }

    [Fact]
    public void DocumentsListTheDeviceManualsAndOpenOne()
    {
        using var host = TestApp.StartAtHome();
        Walk(host, Ecocondens246);

        // Dokumente lists the device's manuals by title, and opening one shows its text in a web
        // view.
        Assert.Equal("Installationsanleitung ecoCondens|Wartungsanleitung ecoCondens", ListOf(host.Do("tap Dokumente")));
        Assert.Contains("web: Wartung Jährliche Wartung: Brenner, Wärmetauscher, Siphon.", host.Do("tap Wartungsanleitung ecoCondens"));
    }

    [Fact]
    public void HeaderSearchFindsAFaultCodeAndOpensIt()
    {
        using var host = TestApp.StartAtHome();

        host.Do("tap Suche");
        host.Do("pick Filter = Störcode");
        host.Do("type Suchen = s1");
        // pressed without waiting for the app to go idle, so the count toast is seen before it closes
        host.OnUi(() => ((ISearchBar)host.CurrentPage.GetVisualTreeDescendants().OfType<SearchBar>().Single()).SearchButtonPressed());

        // The toast is checked first, then the page; the lowercase term "s1" found S11, and the
        // result page names the device Thermalux-Gas-Kombithermen.
        Assert.True(host.WaitUntil(s => s.Contains("1 Treffer gefunden"), TimeSpan.FromSeconds(10)), host.Render());
        Assert.True(host.WaitUntil(s => s.StartsWith("== SearchResultPage") && s.Contains("Thermalux-Gas-Kombithermen"), TimeSpan.FromSeconds(10)), host.Render());
        Assert.Equal("S11", ListOf(host.Render()));
        Assert.Contains("web: Ionisationsstrom zu gering", host.Do("tap S11"));
    }

    [Fact]
    public void DebugPageOpensFromTheHeaderOnceDebuggingIsOn()
    {
        using var host = TestApp.StartAtHome();
        // The header shows no "<U+F188>" button while debugging is off.
        Assert.DoesNotContain("<U+F188>", host.Render());
        // the Menu page offers its debug switch to these users only
        host.OnUi(() => TestApp.Service<ILocalTable>().SaveUsername("Jane.Doe"));

        host.Do("tap Einstellungen");
        host.Do("tap View Datenbank");
        // Waits up to 10 seconds for the MenuPage; going back from it leaves the Debug entry in
        // the header, which the next tap needs.
        Assert.True(host.WaitUntil(s => s.StartsWith("== MenuPage"), TimeSpan.FromSeconds(10)), host.Render());
        host.Do("back");
        var debug = host.Do("tap Debug");

        Assert.StartsWith("== DebugPage", debug);
        Assert.Contains("Debugging ist aktiviert", debug);
        Assert.Contains("DebugPage geöffnet", debug);
        host.Do("tap Teilen");
        // Teilen mails the log: an event goes to the support address and names a "debuglog_" file.
        Assert.Contains(host.Events, e => e.StartsWith("email to support@logs.example") && e.Contains("debuglog_"));
    }

    #endregion

    #region Rules

    [Fact]
    public void BackWalksUpTheTreeAndHomeOffersNoBack()
    {
        using var host = TestApp.StartAtHome();
        Walk(host, "Calorix", "Wärmepumpen", "aeroHeat 8", "E05");

        // Starting from fault code E05 under aeroHeat 8, each Zurück goes up one level and drops
        // one crumb, so four taps reach the home page with none.
        foreach (var (page, crumbs) in new[] { ("ErrorcodePage", 3), ("NavigationElementPage", 2), ("NavigationElementPage", 1), ("NavigationElementPage", 0) })
        {
            Assert.StartsWith($"== {page} ==", host.Do("tap Zurück"));
            Assert.Equal(crumbs, Crumbs(host).Count);
        }
        Assert.Equal("Calorix|Heizwerk Nord|Thermalux", ListOf(host.Render()));
        // At home the navigator cannot go back, and the header has no "<U+F053>" button.
        Assert.False(host.OnUi(() => TestApp.Service<INavigator>().CanGoBack()));
        Assert.DoesNotContain("<U+F053>", host.Render());
        // the phone's back button takes the header along too
        Walk(host, "Thermalux");
        host.Do("back");
        Assert.DoesNotContain("<U+F053>", host.Render());
    }

    /// <summary>Pages that add no "#:" crumb (documents, search results and their hits) leave the walked path as it was after Back.</summary>
    [Theory]
    [InlineData("Calorix|Gas-Brennwertgeräte|ecoCondens 246", "tap Dokumente|tap Installationsanleitung ecoCondens")]
    [InlineData("Calorix|Gas-Brennwertgeräte|ecoCondens 246", "search Störcode F2|tap F28")]
    [InlineData("Calorix", "search Gerät eco|tap ecoCondens 306|tap F75")]
    public void BackFromPagesOffThePathKeepsTheBreadcrumb(string path, string steps)
    {
        using var host = TestApp.StartAtHome();
        var start = Walk(host, path.Split('|'));
        // Crumbs after the walk, before leaving the path.
        var walked = Crumbs(host);

        foreach (var step in steps.Split('|'))
        {
            // Steps written as "search <filter> <term>" go through Search; all others are passed
            // to host.Do as they are.
            if (step.StartsWith("search "))
                Search(host, step.Split(' ')[1], step.Split(' ')[2]);
            else
                host.Do(step);
        }
        // The second rendered line is compared as the page stack. Zurück is tapped at most 5 times
        // until it matches the line after the walk, so a page that never goes back fails the
        // assertion instead of looping.
        var stack = start.Split('\n')[1];
        for (var i = 0; i < 5 && host.Render().Split('\n')[1] != stack; i++)
            host.Do("tap Zurück");

        Assert.Equal(stack, host.Render().Split('\n')[1]);
        Assert.Equal(walked, Crumbs(host));
    }

    /// <summary>Fault codes sort naturally (1, 9, 10) and show once each, on the device page and among search hits.</summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void FaultCodesSortNaturallyAndShowOnce(bool bySearch)
    {
        using var host = TestApp.StartAtHome();
        host.OnUi(() =>
        {
            // The codes are inserted in the order X10, X9, X1 and linked to element 121 under 12,
            // which the expected list shows to be aeroHeat 8. Relation 2004 links X9 a second
            // time, yet X9 must show once. Numeric order gives X1|X9|X10, where ordinal string
            // order would give X1|X10|X9.
            var localTable = TestApp.Service<ILocalTable>();
            localTable.InsertErrorcodesAsync([new Errorcode { Id = 2001, Label = "X10" }, new Errorcode { Id = 2002, Label = "X9" }, new Errorcode { Id = 2003, Label = "X1" }]);
            localTable.InsertNavigationElementsToErrorcodesAsync([
                new NavigationElementToErrorCodeRelation { Id = 2001, NavigationElementId = 121, NavigationElementParentId = 12, ErrorcodeId = 2001 },
                new NavigationElementToErrorCodeRelation { Id = 2002, NavigationElementId = 121, NavigationElementParentId = 12, ErrorcodeId = 2002 },
                new NavigationElementToErrorCodeRelation { Id = 2003, NavigationElementId = 121, NavigationElementParentId = 12, ErrorcodeId = 2003 },
                new NavigationElementToErrorCodeRelation { Id = 2004, NavigationElementId = 121, NavigationElementParentId = 12, ErrorcodeId = 2002 }]);
        });

        var device = Walk(host, "Calorix", "Wärmepumpen", "aeroHeat 8");

        // On the device page the new codes follow E01|E05|E12; the search for "x" finds only the
        // three.
        Assert.Equal(bySearch ? "X1|X9|X10" : "E01|E05|E12|X1|X9|X10", ListOf(bySearch ? Search(host, "Störcode", "x") : device));
    }

    [Fact]
    public void AFavouriteMovesToTheFrontOfTheHomeTiles()
    {
        using var host = TestApp.StartAtHome();

        host.OnUi(() =>
        {
            // The children of Id 0 are the manufacturers. Marking Thermalux a favourite puts it
            // first, and the others keep their order.
            var manufacturers = new ObservableCollection<NavigationElement>(TestApp.Service<ILocalTable>().GetNavigationElements(new NavigationElement { Id = 0 }));
            TestApp.Service<IFavoriteHelper>().SetFavoritList(manufacturers.Single(m => m.Label == "Thermalux"), manufacturers);
        });

        Assert.Equal("Thermalux|Calorix|Heizwerk Nord", ListOf(host.Render()));
    }

    /// <summary>
    ///     The filter picker's index gives "0" fault codes, "1" devices; a search started on a page stays in its subtree; no hit
    ///     gives the alert and the home page.
    /// </summary>
    [Theory]
    [InlineData("", "Störcode", "F2", "F22|F28|F29")]
    [InlineData("", "Gerät", "eco", "ecoCondens 246|ecoCondens 306")]
    [InlineData("Calorix", "Störcode", "0", "E01|E05")]
    [InlineData("", "Gerät", "F2", "")]
    public void SearchFilterAndSubtree(string start, string filter, string term, string hits)
    {
        using var host = TestApp.StartAtHome();
        // An empty start stays on the home page.
        Walk(host, start);

        var result = Search(host, filter, term);

        // An empty hits value stands for the no-hit case.
        if (hits == "")
        {
            Assert.Contains("Keine Treffer", host.DialogText);
            host.Do("answer OK");
            // After OK the home page is shown.
            Assert.Equal("Calorix|Heizwerk Nord|Thermalux", ListOf(host.Render()));
        }
        else
            Assert.Equal(hits, ListOf(result));
    }

    /// <summary>A fault code and a device with the same Id are both found, each under its filter.</summary>
    [Theory]
    [InlineData("Störcode", "F22")]
    [InlineData("Gerät", "F22 Adapter")]
    public void SearchKeepsHitsOfBothTypesWithTheSameId(string filter, string hit)
    {
        using var host = TestApp.StartAtHome();
        // Adds a device under element 11 whose label contains F22, so the term matches a device
        // and a fault code; each filter returns only its own type.
        host.OnUi(() => TestApp.Service<ILocalTable>().InsertNavigationElementsAsync([new NavigationElement { Id = 1001, ParentId = 11, Label = "F22 Adapter", Icon = "", SortOrder = 3 }]));

        Assert.Equal(hit, ListOf(Search(host, filter, "F22")));
    }

    /// <summary>A device whose parent row is not stored: found and opened from the home search; a search on a page still finds the others.</summary>
    [Theory]
    [InlineData("", "Waise", "ecoWaise")]
    [InlineData("Calorix", "eco", "ecoCondens 246|ecoCondens 306")]
    public void ADeviceWithoutItsParentRowIsFoundAndOpens(string start, string term, string hits)
    {
        using var host = TestApp.StartAtHome();
        // No row with Id 999 is stored, so the device has no parent in the tree.
        host.OnUi(() => TestApp.Service<ILocalTable>().InsertNavigationElementsAsync([new NavigationElement { Id = 1002, ParentId = 999, Label = "ecoWaise", Icon = "", SortOrder = 1 }]));
        Walk(host, start);

        Assert.Equal(hits, ListOf(Search(host, "Gerät", term)));
        // Opening the first hit reaches its fault code page.
        Assert.StartsWith("== ErrorcodePage ==", host.Do("tap " + hits.Split('|')[0]));
    }

    /// <summary>The tiles' pictures are read from the database without leaving a connection open per tile.</summary>
    [Fact]
    public void TilePicturesLeaveNoDatabaseConnectionOpen()
    {
        using var host = TestApp.StartAtHome();
        // Counts this process's open file descriptors that point at the database file, read
        // through /proc, so the test needs Linux.
        static int Open() => new DirectoryInfo("/proc/self/fd").GetFiles().Count(fd => fd.LinkTarget?.EndsWith("StoercodeDB.db") == true);
        var before = Open();

        // Calorix's tiles load their pictures; after going back, the count must be where it was.
        Walk(host, "Calorix");
        host.Do("tap Zurück");

        Assert.Equal(before, Open());
    }

    [Fact]
    public void HeaderShowsTheProgressOfARunningUpdate()
    {
        using var host = TestApp.StartAtHome();
        Assert.DoesNotContain("progress", host.Render());

        host.OnUi(() =>
        {
            // Marks an update as running and sends the messages the header listens for.
            // MessagingCenter delivers them synchronously, here on the UI thread.
            var updateController = (UpdatePageController)TestApp.Service<IUpdateController>();
            updateController.SetIsUpdateRunning(true);
            MessagingCenter.Send(updateController, "ShowProgressBar");
            MessagingCenter.Send(updateController, "SetProgressBarProgress", 40.0);
        });

        Assert.Contains("progress 40%", host.Render());
        // The progress still shows on a page opened afterwards.
        Assert.Contains("progress 40%", Walk(host, "Calorix"));
    }

    /// <summary>Links in the detail page go to the phone, the mail app or the browser once the user agrees.</summary>
    [Theory]
    [InlineData("tel:01234567100", "Anrufen?", "open tel:01234567100")]
    [InlineData("mailto:service@example.com", "E-Mail schreiben?", "email to service@example.com")]
    [InlineData("https://example.com/", "Link öffnen?", "browser https://example.com/")]
    public void DetailPageLinksOpenOnThePhone(string url, string question, string opened)
    {
        using var host = TestApp.StartAtHome();
        Walk(host, Ecocondens246);
        host.Do("tap F22");

        // Raises the web view's Navigating event as a tapped link would, keeping the args object
        // so that Cancel can be read afterwards.
        var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, null, url);
        host.OnUi(() => ((IWebViewController)host.CurrentPage.GetVisualTreeDescendants().OfType<WebView>().Single()).SendNavigating(navigating));
        Assert.True(host.WaitUntil(_ => host.Dialog != null, TimeSpan.FromSeconds(5)));

        // The web view must not navigate by itself; the app cancels the navigation and asks first.
        Assert.True(navigating.Cancel);
        Assert.Contains(question, host.DialogText);
        // Agrees in the dialog, after which the link is handed to the phone, the mail app or the
        // browser, as the event shows.
        host.Do("answer 1");
        Assert.Contains(host.Events, e => e.StartsWith(opened));
    }

    #endregion
}
