// Stands in for Sharpnado.Tasks.TaskMonitor of the Sharpnado.TaskMonitor library: watches a task nobody awaits.
namespace Sharpnado.Tasks;

/// <summary>
/// Watches a task that is not awaited, so that its fault is seen and logged.
/// </summary>
public class TaskMonitor
{
    readonly Task _task;
    readonly Action<TaskMonitor>? _whenCompleted;
    readonly Action<TaskMonitor>? _whenFaulted;
    readonly Action<TaskMonitor>? _whenSuccessfullyCompleted;
    Task? _monitoring;

    TaskMonitor(Task task, Action<TaskMonitor>? whenCompleted, Action<TaskMonitor>? whenFaulted, Action<TaskMonitor>? whenSuccessfullyCompleted)
    {
        _task = task;
        _whenCompleted = whenCompleted;
        _whenFaulted = whenFaulted;
        _whenSuccessfullyCompleted = whenSuccessfullyCompleted;
    }

    /// <summary>
    /// Creates a monitor of <paramref name="task"/>; a hot one watches it at once, another from <see cref="Start"/> on.
    /// </summary>
    public static TaskMonitor Create(
        Task task,
        Action<TaskMonitor>? whenCompleted = null,
        Action<TaskMonitor>? whenFaulted = null,
        Action<TaskMonitor>? whenSuccessfullyCompleted = null,
        bool isHot = true,
        string? name = null,
        bool inNewTask = false)
    {
        var monitor = new TaskMonitor(task, whenCompleted, whenFaulted, whenSuccessfullyCompleted);
        if (isHot)
            monitor.Start();
        return monitor;
    }

    /// <summary>
    /// Starts watching the task, if not yet done.
    /// </summary>
    public void Start()
    {
        _monitoring ??= MonitorAsync();
    }

    async Task MonitorAsync()
    {
        try
        {
            await _task;
            _whenSuccessfullyCompleted?.Invoke(this);
        }
        catch (Exception ex)
        {
            Console.WriteLine($"TaskMonitor: task faulted: {ex}");
            _whenFaulted?.Invoke(this);
        }
        _whenCompleted?.Invoke(this);
    }
}
