// Stands in for the phone that hosts the app: starts it as Android would (UI thread, Essentials, MauiApp, App, window with its
// handlers), shows its screen as text and carries out the user's commands. Tests start the app through this class too.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Animations;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Hosting;

namespace Stoercode.Host;

/// <summary>
/// The phone with the app on it. One app per process at a time: <see cref="Start"/> it, drive it with <see cref="Do"/>, end it
/// with <see cref="Dispose"/>. Every member may be called from any thread except the UI thread itself (the app's code runs there).
/// </summary>
public sealed class AppHost : IDisposable
{
    static readonly object s_lock = new();
    static AppHost? s_current;

    readonly ScreenRenderer _renderer = new();
    readonly List<string> _events = new();
    readonly List<Exception> _errors = new();
    PlatformContext? _windowContext;
    bool _disposed;

    AppHost()
    {
        Ui = new UiThread(ReportUnhandled);
        Dialogs = new Dialogs(this);
        Animations = new AnimationManager(new UiTicker(Ui));
    }

    #region Settings of the idle wait

    /// <summary>A timer due within this time still counts as work to wait for (default 300 ms).</summary>
    public TimeSpan TimerHorizon { get; set; } = TimeSpan.FromMilliseconds(300);

    /// <summary>How long the UI thread must have been quiet to count as idle (default 200 ms).</summary>
    public TimeSpan Quiet { get; set; } = TimeSpan.FromMilliseconds(200);

    /// <summary>The same while async work started on the UI thread is still running and no dialog waits for the user (default 2 s, longer than a toast).</summary>
    public TimeSpan BusyQuiet { get; set; } = TimeSpan.FromMilliseconds(2000);

    /// <summary>The longest a command waits for the app to become idle (default 30 s).</summary>
    public TimeSpan CommandTimeout { get; set; } = TimeSpan.FromSeconds(30);

    #endregion

    #region What the host holds

    /// <summary>The app's UI thread and dispatcher.</summary>
    public UiThread Ui { get; }

    /// <summary>The dialogs open on the screen.</summary>
    public Dialogs Dialogs { get; }

    /// <summary>The phone's network state (Wi-Fi with internet); <see cref="PhoneConnectivity.Set"/> changes it.</summary>
    public PhoneConnectivity Connectivity { get; } = new();

    internal IAnimationManager Animations { get; }

    /// <summary>The built app, its Application and its window.</summary>
    public MauiApp App { get; private set; } = null!;

    public Application Application { get; private set; } = null!;

    public Window Window { get; private set; } = null!;

    /// <summary>The page shown on top (the top modal page, else the current page of the window's page).</summary>
    public Page? CurrentPage => Ui.Invoke(TopPage);

    /// <summary>The dialog on top, or null; <see cref="DialogText"/> is it as shown.</summary>
    public PendingDialog? Dialog => Dialogs.Top;

    public string? DialogText => Dialogs.Top?.Text;

    /// <summary>What the phone did outside the app (browser, mail, launcher, vibration, ...), the popups it showed and unhandled
    /// exceptions, in order.</summary>
    public IReadOnlyList<string> Events
    {
        get { lock (_events) return _events.ToList(); }
    }

    /// <summary>Exceptions that escaped the app's code on the UI thread (the phone would have closed the app).</summary>
    public IReadOnlyList<Exception> Errors
    {
        get { lock (_errors) return _errors.ToList(); }
    }

    /// <summary>Raised (on any thread) for each new entry of <see cref="Events"/>.</summary>
    public event Action<string>? EventRaised;

    /// <summary>Raised (on the UI thread) for each exception that escaped the app's code.</summary>
    public event Action<Exception>? Unhandled;

    /// <summary>The screen as last rendered.</summary>
    public Screen? LastScreen { get; private set; }

    #endregion

    #region Start and end

    /// <summary>
    /// Starts the app: UI thread and dispatcher, Essentials, <paramref name="createApp"/> (on the UI thread), the App and its window
    /// with handlers; returns once the app is idle. <paramref name="onEvent"/> receives <see cref="Events"/> from the start on.
    /// </summary>
    public static AppHost Start(Func<MauiApp> createApp, Action<string>? onEvent = null)
    {
        AppHost host;
        lock (s_lock)
        {
            if (s_current != null)
                throw new InvalidOperationException("An app is already running in this process: dispose its AppHost first.");
            s_current = host = new AppHost();
        }
        if (onEvent != null)
            host.EventRaised += onEvent;
        try
        {
            host.Ui.Invoke(() =>
            {
                host.Boot(createApp);
                return 0;
            });
            host.WaitForIdle();
            return host;
        }
        catch
        {
            host.Dispose();
            throw;
        }
    }

    void Boot(Func<MauiApp> createApp)
    {
        DispatcherProvider.SetCurrent(Ui);
        Connectivity.Host = this;
        PhoneEssentials.Install(this);

        App = createApp();
        var platformApplication = new PlatformApplication(App.Services);
        IPlatformApplication.Current = platformApplication;
        var appContext = new PlatformContext(new PlatformServices(App.Services, this));
        _windowContext = new PlatformContext(new PlatformServices(App.Services.CreateScope().ServiceProvider, this));

        var application = App.Services.GetRequiredService<IApplication>();
        platformApplication.Application = application;
        Application = application as Application
            ?? throw new InvalidOperationException("The app's IApplication is no Microsoft.Maui.Controls.Application.");
        var applicationHandler = new PlatformElementHandler();
        applicationHandler.SetMauiContext(appContext);
        Application.Handler = applicationHandler;

        Window = (Window)application.CreateWindow(new ActivationState(appContext));
        Window.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == Window.PageProperty.PropertyName && Window.Page != null)
                Attach(Window.Page);
        };
        Window.ModalPushing += (_, e) => Attach(e.Modal);
        // a popup (toast, loading popup) may be gone before the app is idle again: its text is told as it appears
        Window.ModalPushed += (_, e) =>
        {
            if (e.Modal is Mopups.Pages.PopupPage popup)
                Log((popup.GetType().Name.Contains("Toast") ? "toast: " : "popup: ") + ScreenRenderer.Summary(popup));
        };
        var windowHandler = new PlatformWindowHandler();
        windowHandler.SetMauiContext(_windowContext);
        Window.Handler = windowHandler;
        if (Window.Page != null)
            Attach(Window.Page);
        ((IWindow)Window).Created();
        ((IWindow)Window).Activated();
    }

    /// <summary>Ends the app (as when the phone kills it) and frees the process for the next one.</summary>
    public void Dispose()
    {
        if (_disposed)
            return;
        _disposed = true;
        Ui.Stop();
        MessagingCenter.ClearSubscribers();
        Application.Current = null;
        IPlatformApplication.Current = null;
        DispatcherProvider.SetCurrent(null);
        lock (s_lock)
            if (s_current == this)
                s_current = null;
    }

    #endregion

    #region Handlers and navigation

    /// <summary>Gives a shown page its handler (and the current page inside it, for containers other than NavigationPage).</summary>
    internal void Attach(Page page)
    {
        if (page.Handler == null)
        {
            var handler = new PlatformPageHandler(this);
            handler.SetMauiContext(_windowContext!);
            page.Handler = handler;
        }
        if (page is not NavigationPage && page is IPageContainer<Page> { CurrentPage: { } current })
            Attach(current);
    }

    internal void OnNavigationRequested(IStackNavigation navigation, NavigationRequest request)
    {
        if (request.NavigationStack.Count > 0 && request.NavigationStack[^1] is Page top)
            Attach(top);
        Ui.Dispatch(() => navigation.NavigationFinished(request.NavigationStack));
    }

    Page? TopPage()
    {
        var page = Window.Navigation.ModalStack.LastOrDefault() ?? Window.Page;
        while (true)
        {
            switch (page)
            {
                case NavigationPage { CurrentPage: { } current }:
                    page = current;
                    continue;
                case FlyoutPage { Detail: { } detail }:
                    page = detail;
                    continue;
                case IPageContainer<Page> { CurrentPage: { } inner } when inner != page:
                    page = inner;
                    continue;
            }
            return page;
        }
    }

    #endregion

    #region Screen and commands

    /// <summary>The screen as text: the top page and the dialog on top.</summary>
    public string Render() => RenderScreen().Text;

    /// <summary>The screen with the elements its numbers stand for.</summary>
    public Screen RenderScreen() => LastScreen = Ui.Invoke(RenderOnUi);

    internal Screen RenderOnUi()
    {
        if (Window.Page != null)
            Attach(Window.Page);
        foreach (var modal in Window.Navigation.ModalStack)
            Attach(modal);
        if (TopPage() is { } top)
            Attach(top);
        return _renderer.Render(Window, TopPage(), Dialogs.Top, Dialogs.Count);
    }

    /// <summary>
    /// Carries out one command (the syntax of <see cref="Usage"/>), waits until the app is idle and returns the new screen,
    /// preceded by the command's remark if it has one.
    /// </summary>
    public string Do(string command)
    {
        if (Ui.IsCurrent)
            throw new InvalidOperationException("Do waits for the UI thread: call it from another thread.");
        var line = command.Trim();
        var space = line.IndexOf(' ');
        var word = (space < 0 ? line : line[..space]).ToLowerInvariant();
        var rest = space < 0 ? "" : line[(space + 1)..].Trim();
        var remark = "";
        switch (word)
        {
            case "":
            case "show":
                break;
            case "help":
                return Usage;
            case "quit":
            case "exit":
                Dispose();
                return "(the app has ended)";
            case "wait":
                var timeout = CommandTimeout;
                if (!WaitUntil(s => s.Contains(Commands.Unquote(rest), StringComparison.OrdinalIgnoreCase), timeout))
                    remark = $"(\"{rest}\" not shown after {timeout.TotalSeconds:0} s)";
                break;
            case "sleep":
                if (!double.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var seconds))
                    return "! sleep <seconds>";
                Thread.Sleep(TimeSpan.FromSeconds(seconds));
                break;
            default:
                remark = Ui.Invoke(() => Commands.Execute(this, word, rest));
                break;
        }
        var idle = WaitForIdle();
        var screen = Render();
        return (remark == "" ? "" : remark + "\n") + (idle ? "" : "(the app is still busy)\n") + screen;
    }

    /// <summary>
    /// Waits until the UI thread is idle: no work queued or running, no timer due within <see cref="TimerHorizon"/>, and quiet
    /// for <see cref="Quiet"/> (<see cref="BusyQuiet"/> while async work started there is unfinished). False on timeout.
    /// </summary>
    public bool WaitForIdle(TimeSpan? timeout = null)
    {
        if (Ui.IsCurrent)
            throw new InvalidOperationException("WaitForIdle cannot run on the UI thread.");
        var until = DateTime.UtcNow + (timeout ?? CommandTimeout);
        while (!IsIdle)
        {
            if (DateTime.UtcNow >= until)
                return false;
            Thread.Sleep(10);
        }
        return true;
    }

    /// <summary>Whether the app is idle right now (see <see cref="WaitForIdle"/>).</summary>
    public bool IsIdle
    {
        get
        {
            var (idle, quiet) = Ui.State(TimerHorizon);
            return idle && quiet >= (Ui.PendingOperations > 0 && Dialogs.Count == 0 ? BusyQuiet : Quiet);
        }
    }

    /// <summary>Renders the screen every 100 ms until <paramref name="screenCondition"/> holds for it; false on timeout.</summary>
    public bool WaitUntil(Func<string, bool> screenCondition, TimeSpan timeout)
    {
        var until = DateTime.UtcNow + timeout;
        while (true)
        {
            if (screenCondition(Render()))
                return true;
            if (DateTime.UtcNow >= until)
                return false;
            Thread.Sleep(100);
        }
    }

    /// <summary>Runs test code on the UI thread and returns its result.</summary>
    public T OnUi<T>(Func<T> func) => Ui.Invoke(func);

    public void OnUi(Action action) => Ui.Invoke(() =>
    {
        action();
        return 0;
    });

    /// <summary>Starts async test code on the UI thread; the task ends when that code does.</summary>
    public Task<T> OnUiAsync<T>(Func<Task<T>> func)
    {
        var tcs = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        if (!Ui.Dispatch(async () =>
            {
                try { tcs.SetResult(await func()); }
                catch (Exception ex) { tcs.SetException(ex); }
            }))
            throw new ObjectDisposedException(nameof(AppHost));
        return tcs.Task;
    }

    public Task OnUiAsync(Func<Task> func) => OnUiAsync(async () =>
    {
        await func();
        return 0;
    });

    /// <summary>The commands, as printed by "help".</summary>
    public const string Usage =
        """
        Commands (N is a number shown as [N] on the screen; a text instead picks the first fitting element
        that has exactly this text, else the first that contains it; texts may be put in quotes):
          show                   print the screen again
          tap N|text             tap a button, image button, toolbar item, tappable element or list item
          type N|text = text     type into an entry or editor ("type N text" also works; "type N =" empties it)
          submit N|text          press the keyboard's return key in an entry (Completed, ReturnCommand)
          pick N|text = i|item   choose a picker item by its index (0-based, as listed) or its text
          check N|text           check a check box, radio button or switch; uncheck N|text clears it
          slide N|text = value   move a slider or stepper to a value
          select N|text          select a list item (a row tap)
          back                   the phone's back button (closes an open dialog first)
          answer N|text          press a button of the dialog shown (alert, action sheet, prompt)
          prompt text            type text into the prompt shown and press its accept button
          file path              give the photo picker shown this image file
          cancel                 close the dialog or photo picker shown without an answer
          wait text              wait (up to 30 s) until the screen shows text
          sleep seconds          let the app run for a while
          help                   this text
          quit                   end the app
        After each command the host waits until the app is idle and prints the screen.
        """;

    #endregion

    #region Events

    internal void Log(string message)
    {
        lock (_events)
            _events.Add(message);
        EventRaised?.Invoke(message);
    }

    internal void ReportUnhandled(Exception ex)
    {
        lock (_errors)
            _errors.Add(ex);
        Log($"unhandled exception: {ex.GetType().FullName}: {ex.Message}");
        Unhandled?.Invoke(ex);
    }

    #endregion
}
