// Stands in for the phone's dialogs: alerts, action sheets, prompts and the photo picker are shown as text and wait until the
// user answers them (a command or an API call).
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Storage;

namespace Stoercode.Host;

/// <summary>The kinds of dialog the phone shows above the app.</summary>
public enum DialogKind
{
    Alert,
    ActionSheet,
    Prompt,
    PhotoPicker,
}

/// <summary>A dialog that waits for the user's answer.</summary>
public sealed class PendingDialog
{
    internal Action<int, string?> Complete = (_, _) => { };

    public DialogKind Kind { get; init; }

    public string? Title { get; init; }

    public string? Message { get; init; }

    /// <summary>The buttons in the order shown; answers address them by 1-based number or by text.</summary>
    public IReadOnlyList<string> Buttons { get; init; } = [];

    /// <summary>Index in <see cref="Buttons"/> of the button that dismisses the dialog (back), or -1.</summary>
    public int CancelIndex { get; init; } = -1;

    /// <summary>Index of the accept button (alert, prompt), or -1.</summary>
    public int AcceptIndex { get; init; } = -1;

    /// <summary>Prompt only: its placeholder and the text it starts with.</summary>
    public string? Placeholder { get; init; }

    public string? InitialValue { get; init; }

    /// <summary>The dialog as the screen shows it.</summary>
    public string Text
    {
        get
        {
            var kind = Kind switch
            {
                DialogKind.Alert => "alert",
                DialogKind.ActionSheet => "action sheet",
                DialogKind.Prompt => "prompt",
                _ => "photo picker",
            };
            var lines = new List<string> { $"-- {kind}{(string.IsNullOrEmpty(Title) ? "" : ": " + Title)} --" };
            if (!string.IsNullOrEmpty(Message))
                lines.AddRange(Message.Replace("\r", "").Split('\n'));
            if (Kind == DialogKind.Prompt)
                lines.Add($"input{(string.IsNullOrEmpty(Placeholder) ? "" : $" \"{Placeholder}\"")} = \"{InitialValue}\"   (prompt <text> answers with a text)");
            if (Kind == DialogKind.PhotoPicker)
                lines.Add("choose a picture: file <path>");
            lines.Add("  " + string.Join("   ", Buttons.Select((b, i) => $"({i + 1}) \"{ScreenRenderer.Readable(b)}\"")));
            return string.Join("\n", lines);
        }
    }
}

/// <summary>The stack of open dialogs; the last one is on top and takes the answers.</summary>
public sealed class Dialogs
{
    readonly AppHost _host;
    readonly List<PendingDialog> _open = new();

    internal Dialogs(AppHost host) => _host = host;

    /// <summary>The dialog on top, or null.</summary>
    public PendingDialog? Top
    {
        get { lock (_open) return _open.LastOrDefault(); }
    }

    public int Count
    {
        get { lock (_open) return _open.Count; }
    }

    PendingDialog Open(PendingDialog dialog, Action<int, string?> complete)
    {
        dialog.Complete = (button, text) =>
        {
            lock (_open)
                _open.Remove(dialog);
            // The answer reaches the app from the UI queue, as a tap on the phone's dialog does.
            _host.Ui.Dispatch(() => complete(button, text));
        };
        lock (_open)
            _open.Add(dialog);
        _host.Ui.Dispatch(() => { });
        return dialog;
    }

    internal Task<bool> ShowAlert(Page page, AlertArguments args)
    {
        var tcs = new TaskCompletionSource<bool>();
        var buttons = new List<string>();
        if (args.Accept != null)
            buttons.Add(args.Accept);
        buttons.Add(args.Cancel);
        Open(new PendingDialog
        {
            Kind = DialogKind.Alert,
            Title = args.Title,
            Message = args.Message,
            Buttons = buttons,
            AcceptIndex = args.Accept != null ? 0 : -1,
            CancelIndex = buttons.Count - 1,
        }, (button, _) => tcs.TrySetResult(args.Accept != null && button == 0));
        return tcs.Task;
    }

    internal Task<string> ShowActionSheet(Page page, ActionSheetArguments args)
    {
        var tcs = new TaskCompletionSource<string>();
        var buttons = new List<string>(args.Buttons.Where(b => b != null));
        if (args.Destruction != null)
            buttons.Add(args.Destruction);
        if (args.Cancel != null)
            buttons.Add(args.Cancel);
        Open(new PendingDialog
        {
            Kind = DialogKind.ActionSheet,
            Title = args.Title,
            Buttons = buttons,
            CancelIndex = args.Cancel != null ? buttons.Count - 1 : -1,
        }, (button, _) => tcs.TrySetResult(button >= 0 ? buttons[button] : args.Cancel!));
        return tcs.Task;
    }

    internal Task<string> ShowPrompt(Page page, PromptArguments args)
    {
        var tcs = new TaskCompletionSource<string>();
        Open(new PendingDialog
        {
            Kind = DialogKind.Prompt,
            Title = args.Title,
            Message = args.Message,
            Buttons = [args.Accept, args.Cancel],
            AcceptIndex = 0,
            CancelIndex = 1,
            Placeholder = args.Placeholder,
            InitialValue = args.InitialValue,
        }, (button, text) => tcs.TrySetResult(button == 0 ? text ?? args.InitialValue ?? "" : null!));
        return tcs.Task;
    }

    internal Task<FileResult?> PickPhoto()
    {
        var tcs = new TaskCompletionSource<FileResult?>();
        Open(new PendingDialog
        {
            Kind = DialogKind.PhotoPicker,
            Title = "Photos",
            Buttons = ["Cancel"],
            CancelIndex = 0,
        }, (_, path) => tcs.TrySetResult(path == null ? null : new FileResult(path) { ContentType = ContentTypeOf(path) }));
        return tcs.Task;
    }

    static string ContentTypeOf(string path) => Path.GetExtension(path).ToLowerInvariant() switch
    {
        ".jpg" or ".jpeg" => "image/jpeg",
        ".png" => "image/png",
        ".gif" => "image/gif",
        ".bmp" => "image/bmp",
        ".webp" => "image/webp",
        ".heic" => "image/heic",
        _ => "application/octet-stream",
    };

    /// <summary>Presses button <paramref name="button"/> (0-based) of the top dialog; <paramref name="text"/> is a prompt's input.</summary>
    internal void Answer(PendingDialog dialog, int button, string? text = null) => dialog.Complete(button, text);

    /// <summary>Dismisses the top dialog as the phone's back button does.</summary>
    internal void Dismiss(PendingDialog dialog) => dialog.Complete(dialog.CancelIndex, null);
}
