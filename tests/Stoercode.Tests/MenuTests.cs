/*
 * Checks the header's popup menu and each of its entries, the favourites list and its toggling,
 * the imprint page, and how toasts and loading popups share the modal stack. Tests drive the app
 * through AppHost and assert on rendered text. The render's "modal:" line names the open modal
 * pages, with a toast listed after the loading popup it covers. Favourites are checked both on
 * screen and in the local table, and their change messages are checked through MessagingCenter.
 */
using Microsoft.Maui.Controls;
using Stoercode.API;
using Stoercode.Datatypes;
using Stoercode.GUI;
using Stoercode.Host;
using Stoercode.Logic;
using Stoercode.Persistence;
using Xunit;

namespace Stoercode.Tests;

/// <summary>Popup menu, favourites, imprint, toasts and loading popups.</summary>
public class MenuTests
{
    /// <summary>
    /// Shared timeout for every WaitUntil in these tests.
    /// </summary>
    static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    /// <summary>The header's menu button, until the header is there to tap.</summary>
    static string OpenPopupMenu(AppHost host)
    {
        host.OnUiAsync(() => TestApp.Service<MainTemplateViewModel>().ShowPopupMenuCommand.ExecuteAsync(null)).Wait();
        Assert.True(host.WaitUntil(s => s.StartsWith("== PopupMenuPage"), Wait), host.Render());
        // Waits for idle so that the menu's contents are loaded before the screen is rendered.
        host.WaitForIdle();
        return host.Render();
    }

    static List<NavigationElement> Manufacturers() =>
        TestApp.Service<ILocalTable>().GetNavigationElements(new NavigationElement { Id = 0 });

    [Fact]
    public void ImprintFromLoginShowsEveryTextAndOpensMailAndBrowser()
    {
        using var host = TestApp.Start();

        var screen = host.Do("tap Impressum");

        var texts = typeof(ImprintPageViewModel).GetProperties().Where(p => p.PropertyType == typeof(string)).ToList();
        // Each of the 39 string properties must have an IAppConstants getter named "Get_" plus the
        // property name. A property without one makes GetMethod return null, and the loop fails.
        Assert.Equal(39, texts.Count);
        var constants = TestApp.Service<IAppConstants>();
        foreach (var text in texts)
            Assert.Contains((string)typeof(IAppConstants).GetMethod("Get_" + text.Name)!.Invoke(constants, null)!, screen);
        host.Do("tap info@example.com");
        Assert.Contains("E-Mail schreiben?", host.DialogText);
        host.Do("answer E-Mail");
        host.Do("tap https://tools.google.com/dlpage/gaoptout?hl=de");
        // The mail and browser requests are checked in the host's recorded events rather than on
        // screen.
        Assert.Contains("email to info@example.com: \"Anfrage zur Störcode-App\" \"Ihre Nachricht:\"", host.Events);
        Assert.Contains("browser https://tools.google.com/dlpage/gaoptout?hl=de", host.Events);
    }

    [Fact]
    public void PopupMenuShowsVersionOnlineStateAndOutboxBadgeAndSendsTheOutbox()
    {
        using var host = TestApp.StartAtHome();
        host.OnUi(() => TestApp.Service<ILocalTable>().InsertReportData("Betreff", "Text", "", "", "", "", "", "", "1.0.0"));

        OpenPopupMenu(host);

        // Waits because the update state and the outbox count in the badge fill in after the menu
        // opens.
        Assert.True(host.WaitUntil(s => s.Contains("KEINE NEUEN STÖRCODES") && s.Contains("\"Offene Meldungen senden | 1\""), Wait), host.Render());
        Assert.Contains("Online", host.Render());
        Assert.Contains("1.0.0", host.Render());
        host.Do("tap Offene Meldungen senden");
        Assert.DoesNotContain("PopupMenuPage", host.Render());
        // Tapping the entry sends the outbox, bringing the unsent count back to 0.
        Assert.Equal(0L, TestApp.Service<ILogicController>().CountNonSendInformations());
    }

    [Theory]
    [InlineData("Einstellungen", "== MenuPage")]
    [InlineData("Favoriten", "== FavoritenPage")]
    [InlineData("Update", "Es sind keine neuen Störcodes vorhanden.")]
    [InlineData("Impressum", "== ImprintPage")]
    public void PopupMenuEntryClosesTheMenuAndDoesItsJob(string entry, string shown)
    {
        using var host = TestApp.StartAtHome();
        OpenPopupMenu(host);

        // the update check answers with a toast, which is gone once the tap's wait for idle ends
        var tap = Task.Run(() => host.Do("tap " + entry));

        // Checks the entry's result while the tap may still be waiting, which is how the
        // short-lived update toast is caught.
        Assert.True(host.WaitUntil(s => s.Contains(shown), Wait), host.Render());
        tap.Wait();
        Assert.DoesNotContain("PopupMenuPage", host.Render());
    }

    [Fact]
    public void LogoutAsksAndLandsOnLoginAsRoot()
    {
        using var host = TestApp.StartAtHome();
        OpenPopupMenu(host);

        host.Do("tap Abmelden");
        Assert.Contains("Möchten Sie sich wirklich abmelden?", host.DialogText);
        var screen = host.Do("answer Abmelden");

        // The navigation stack holds only LoginPage, so login is the root.
        Assert.StartsWith("== LoginPage ==\nstack: NavigationPage[LoginPage]\n", screen);
    }

    [Fact]
    public void FavouriteTapMarksTheManufacturerForTheHomeTiles()
    {
        using var host = TestApp.StartAtHome();
        var changes = new List<string>();
        // Records each change message, whose text is "<id>|<True or False>".
        MessagingCenter.Subscribe<Logic.HelperClasses.FavoriteHelper, string>(this, "FavoritItemsChanged", (_, args) => changes.Add(args));
        OpenPopupMenu(host);
        host.Do("tap Favoriten");
        // Uses the manufacturer with the lowest SortOrder.
        var first = Manufacturers().OrderBy(m => m.SortOrder).First();

        var screen = host.Do("tap " + first.Label);

        Assert.Contains($"1: \"{first.Label} | <U+F0B1>\"", screen);
        // One item row is rendered for every manufacturer.
        Assert.Equal(Manufacturers().Count, screen.Split('\n').Count(l => l.Contains("] item ")));
        Assert.True(Manufacturers().Single(m => m.Id == first.Id).Favorit);
        Assert.Equal(new[] { $"{first.Id}|True" }, changes);
        host.Do("tap " + first.Label);
        Assert.False(Manufacturers().Single(m => m.Id == first.Id).Favorit);
        Assert.Equal($"{first.Id}|False", changes.Last());
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void FavouriteToggleOnlyForManufacturersAndKeepsTheSortOrder(bool manufacturer)
    {
        using var host = TestApp.StartAtHome();
        var helper = TestApp.Service<IFavoriteHelper>();
        var list = helper.GetHerstellerList();
        // For manufacturer, the first manufacturer is used; otherwise the first child of that
        // manufacturer is used.
        var element = manufacturer ? list.First() : TestApp.Service<ILocalTable>().GetNavigationElements(list.First()).First();
        var reversed = list.Reverse().ToList();
        host.OnUi(() =>
        {
            // Refills the same list instance in reverse order, so SetFavoritList gets the
            // reordered list it is expected to re-sort.
            list.Clear();
            reversed.ForEach(list.Add);
            helper.SetFavoritList(element, list);
        });

        // Reads the element back through its parent: the favourite flag is set only for a
        // manufacturer.
        Assert.Equal(manufacturer, TestApp.Service<ILocalTable>().GetNavigationElements(new NavigationElement { Id = element.ParentId }).Single(e => e.Id == element.Id).Favorit);
        // For a manufacturer the list ends up sorted by SortOrder; for any other element it stays
        // reversed.
        Assert.Equal(manufacturer ? reversed.OrderBy(m => m.SortOrder) : reversed, list);
    }

    [Fact]
    public void ToastOverLoadingPopupLeavesItUntilItsOwnDispose()
    {
        using var host = TestApp.Start();
        var loading = host.OnUiAsync(() => TestApp.Service<ILoadingService>().Show("Lade...")).Result;
        // The update controller's message changes the loading popup's text, which must still show
        // after the toast has gone.
        host.OnUi(() => MessagingCenter.Send<UpdatePageController, string>((UpdatePageController)TestApp.Service<IUpdateController>(), "UpdateLoadingText", "40% geladen"));
        var toast = host.OnUiAsync(() => TestApp.Service<IToastService>().ShowNoDispose("Gespeichert"));

        Assert.True(host.WaitUntil(s => s.Contains("modal: LoadingPopupPage > CustomToastPage") && s.Contains("Gespeichert"), Wait), host.Render());
        // The ShowNoDispose task is awaited here; once it has finished, only the loading popup is
        // left.
        toast.Wait();
        Assert.Contains("modal: LoadingPopupPage\n", host.Render());
        Assert.Contains("40% geladen", host.Render());
        host.OnUiAsync(() => loading.DisposeAsync().AsTask()).Wait();
        Assert.StartsWith("== LoginPage", host.Render());
        Assert.DoesNotContain("modal", host.Render());
    }

    [Theory]
    [InlineData("loading closed under the toast")]
    [InlineData("nested loading")]
    public void PopupsCloseOnlyThemselves(string order)
    {
        using var host = TestApp.Start();
        var loadingService = TestApp.Service<ILoadingService>();
        var outer = host.OnUiAsync(() => loadingService.Show("Sende...")).Result;

        // A nested loading popup closes only itself and leaves the outer popup with its own text.
        // In the other case, closing the loading popup under a toast leaves the toast until the
        // toast ends.
        if (order == "nested loading")
        {
            var inner = host.OnUiAsync(() => loadingService.Show("Speichere...")).Result;
            host.OnUiAsync(() => inner.DisposeAsync().AsTask()).Wait();
            Assert.Contains("modal: LoadingPopupPage\n", host.Render());
            Assert.Contains("Sende...", host.Render());
            host.OnUiAsync(() => outer.DisposeAsync().AsTask()).Wait();
            Assert.DoesNotContain("modal", host.Render());
        }
        else
        {
            var toast = host.OnUiAsync(() => TestApp.Service<IToastService>().ShowNoDispose("Gesendet"));
            Assert.True(host.WaitUntil(s => s.Contains("modal: LoadingPopupPage > CustomToastPage"), Wait), host.Render());
            host.OnUiAsync(() => outer.DisposeAsync().AsTask()).Wait();
            Assert.Contains("modal: CustomToastPage\n", host.Render());
            toast.Wait();
            Assert.DoesNotContain("modal", host.Render());
        }
        Assert.StartsWith("== LoginPage", host.Render());
    }
}
