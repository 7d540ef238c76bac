// Stands in for the phone's UI thread (Android's main looper): one thread with a work queue and timers. MAUI's dispatcher
// (Dispatcher, Device.StartTimer, bindable property changes), MainThread and the thread's SynchronizationContext all run here.
using System.Diagnostics;
using Microsoft.Maui.Animations;
using Microsoft.Maui.Dispatching;

namespace Stoercode.Host;

/// <summary>
/// The one UI thread of the hosted app: a queue of work items and timers, served in order on a dedicated thread.
/// It is the app's <see cref="IDispatcher"/> for every thread, and the <see cref="IDispatcherProvider"/> that hands it out.
/// </summary>
public sealed class UiThread : IDispatcher, IDispatcherProvider
{
    sealed class Scheduled
    {
        public long Due;
        public required Action Action;
        public bool Background;
    }

    readonly object _gate = new();
    readonly Queue<Action> _queue = new();
    readonly List<Scheduled> _timers = new();
    readonly Thread _thread;
    readonly Action<Exception> _onUnhandled;
    bool _stopped;
    bool _running;
    long _lastActivity;
    int _operations;

    /// <summary>
    /// Starts the thread. Exceptions that escape a work item (e.g. from an async void method) go to <paramref name="onUnhandled"/>.
    /// </summary>
    public UiThread(Action<Exception> onUnhandled)
    {
        _onUnhandled = onUnhandled;
        _lastActivity = Now;
        _thread = new Thread(Loop) { Name = "UI thread", IsBackground = true };
        _thread.Start();
    }

    static long Now => Stopwatch.GetTimestamp() * 1000 / Stopwatch.Frequency;

    /// <summary>True on the UI thread itself.</summary>
    public bool IsCurrent => Thread.CurrentThread == _thread;

    /// <summary>Async void methods started on the UI thread that have not finished yet.</summary>
    public int PendingOperations => Volatile.Read(ref _operations);

    void Loop()
    {
        SynchronizationContext.SetSynchronizationContext(new UiSynchronizationContext(this));
        while (true)
        {
            Action next;
            bool background = false;
            lock (_gate)
            {
                while (true)
                {
                    if (_stopped)
                        return;
                    if (_queue.Count > 0)
                    {
                        next = _queue.Dequeue();
                        break;
                    }
                    var now = Now;
                    var first = FirstTimer();
                    if (first != null && first.Due <= now)
                    {
                        _timers.Remove(first);
                        next = first.Action;
                        background = first.Background;
                        break;
                    }
                    Monitor.Wait(_gate, first == null ? Timeout.Infinite : (int)Math.Min(int.MaxValue, first.Due - now));
                }
                _running = true;
            }
            try
            {
                next();
            }
            catch (Exception ex)
            {
                _onUnhandled(ex);
            }
            finally
            {
                lock (_gate)
                {
                    _running = false;
                    if (!background)
                        _lastActivity = Now;
                }
            }
        }
    }

    Scheduled? FirstTimer()
    {
        Scheduled? first = null;
        foreach (var t in _timers)
            if (first == null || t.Due < first.Due)
                first = t;
        return first;
    }

    /// <summary>
    /// Whether the thread is idle: nothing queued or running and no (foreground) timer due within <paramref name="horizon"/>;
    /// also how long ago the last foreground work item ended.
    /// </summary>
    public (bool Idle, TimeSpan Quiet) State(TimeSpan horizon)
    {
        lock (_gate)
        {
            var now = Now;
            var limit = now + (long)horizon.TotalMilliseconds;
            var idle = !_running && _queue.Count == 0 && !_timers.Any(t => !t.Background && t.Due <= limit);
            return (idle, TimeSpan.FromMilliseconds(now - _lastActivity));
        }
    }

    /// <summary>Ends the thread; queued work is dropped, later dispatches are refused.</summary>
    public void Stop()
    {
        lock (_gate)
        {
            _stopped = true;
            _queue.Clear();
            _timers.Clear();
            Monitor.PulseAll(_gate);
        }
        if (!IsCurrent)
            _thread.Join(TimeSpan.FromSeconds(5));
    }

    /// <summary>Runs <paramref name="func"/> on the UI thread and waits for its result (directly when called on it).</summary>
    public T Invoke<T>(Func<T> func)
    {
        if (IsCurrent)
            return func();
        using var done = new ManualResetEventSlim();
        T result = default!;
        Exception? error = null;
        if (!Dispatch(() =>
            {
                try { result = func(); }
                catch (Exception ex) { error = ex; }
                finally { done.Set(); }
            }))
            throw new ObjectDisposedException(nameof(UiThread), "The app's UI thread has stopped.");
        done.Wait();
        if (error != null)
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
        return result;
    }

    #region IDispatcher

    /// <inheritdoc />
    public bool IsDispatchRequired => !IsCurrent;

    /// <inheritdoc />
    public bool Dispatch(Action action)
    {
        lock (_gate)
        {
            if (_stopped)
                return false;
            _queue.Enqueue(action);
            _lastActivity = Now;
            Monitor.PulseAll(_gate);
            return true;
        }
    }

    /// <inheritdoc />
    public bool DispatchDelayed(TimeSpan delay, Action action) => Schedule(delay, action, false) != null;

    /// <inheritdoc />
    public IDispatcherTimer CreateTimer() => new UiTimer(this, false);

    internal object? Schedule(TimeSpan delay, Action action, bool background)
    {
        lock (_gate)
        {
            if (_stopped)
                return null;
            var item = new Scheduled { Due = Now + (long)Math.Max(0, delay.TotalMilliseconds), Action = action, Background = background };
            _timers.Add(item);
            Monitor.PulseAll(_gate);
            return item;
        }
    }

    internal void Unschedule(object? item)
    {
        lock (_gate)
            if (item is Scheduled s)
                _timers.Remove(s);
    }

    #endregion

    /// <inheritdoc />
    public IDispatcher? GetForCurrentThread() => this;

    sealed class UiSynchronizationContext(UiThread ui) : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object? state) => ui.Dispatch(() => d(state));

        public override void Send(SendOrPostCallback d, object? state) => ui.Invoke(() => { d(state); return 0; });

        public override void OperationStarted() => Interlocked.Increment(ref ui._operations);

        public override void OperationCompleted() => Interlocked.Decrement(ref ui._operations);

        public override SynchronizationContext CreateCopy() => this;
    }
}

/// <summary>A timer of the UI thread: its Tick runs there.</summary>
sealed class UiTimer(UiThread ui, bool background) : IDispatcherTimer
{
    readonly object _gate = new();
    object? _scheduled;

    public TimeSpan Interval { get; set; }

    public bool IsRepeating { get; set; } = true;

    public bool IsRunning { get; private set; }

    public event EventHandler? Tick;

    public void Start()
    {
        lock (_gate)
        {
            if (IsRunning)
                return;
            IsRunning = true;
            _scheduled = ui.Schedule(Interval, Fire, background);
        }
    }

    public void Stop()
    {
        lock (_gate)
        {
            IsRunning = false;
            ui.Unschedule(_scheduled);
            _scheduled = null;
        }
    }

    void Fire()
    {
        lock (_gate)
        {
            if (!IsRunning)
                return;
            _scheduled = null;
            if (!IsRepeating)
                IsRunning = false;
        }
        Tick?.Invoke(this, EventArgs.Empty);
        lock (_gate)
            if (IsRunning && IsRepeating && _scheduled == null)
                _scheduled = ui.Schedule(Interval, Fire, background);
    }
}

/// <summary>
/// The display's frame clock (Android's Choreographer): animation frames run on the UI thread. Frames do not count as work
/// when the host waits for the app to become idle, so a running animation does not hold it up.
/// </summary>
sealed class UiTicker : Ticker
{
    readonly UiTimer _timer;

    public UiTicker(UiThread ui)
    {
        _timer = new UiTimer(ui, true) { Interval = TimeSpan.FromMilliseconds(1000.0 / 60), IsRepeating = true };
        _timer.Tick += (_, _) => Fire?.Invoke();
    }

    public override bool IsRunning => _timer.IsRunning;

    public override void Start() => _timer.Start();

    public override void Stop() => _timer.Stop();
}
