// Stands in for the phone's touch screen, keyboard and back button: carries out the user's commands on the UI thread, through
// the same entry points the platform uses (button clicks, gesture taps, text input, row taps, back button, dialog answers).
using System.Globalization;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace Stoercode.Host;

/// <summary>
/// Turns a command word and its argument into input on the app, through the same members a real
/// touch, key press or back press would call. Run handles the dialog commands first and then
/// requires that no dialog is open. It finds the target on a freshly rendered screen, by its number
/// or by text matched first exactly and then as a substring. Failures come back as remarks starting
/// with "!", and exceptions the app throws are reported to the host rather than rethrown.
/// </summary>
static class Commands
{
    static readonly string[] TapKinds = ["button", "imagebutton", "tap", "toolbar", "item"];
    static readonly string[] ActionWords = ["tap", "type", "submit", "pick", "check", "uncheck", "slide", "select"];

    /// <summary>Carries out a command; returns a remark ("" when there is nothing to say).</summary>
    public static string Execute(AppHost host, string word, string rest)
    {
        try
        {
            return Run(host, word, rest);
        }
        catch (Exception ex)
        {
            host.ReportUnhandled(ex);
            return $"! the app threw {ex.GetType().Name}: {ex.Message}";
        }
    }

    static string Run(AppHost host, string word, string rest)
    {
        var dialog = host.Dialogs.Top;
        switch (word)
        {
            case "back":
                if (dialog != null)
                {
                    host.Dialogs.Dismiss(dialog);
                    return "";
                }
                return ((IWindow)host.Window).BackButtonClicked() ? "" : "(the app did not handle back: Android would close it; the host keeps it open)";
            case "answer":
                return Answer(host, dialog, Unquote(rest));
            case "prompt":
                if (dialog is not { Kind: DialogKind.Prompt })
                    return "! no prompt is open";
                host.Dialogs.Answer(dialog, dialog.AcceptIndex, Unquote(rest));
                return "";
            case "file":
                if (dialog is not { Kind: DialogKind.PhotoPicker })
                    return "! no photo picker is open";
                var path = Path.GetFullPath(Unquote(rest));
                if (!File.Exists(path))
                    return $"! there is no file {path}";
                host.Dialogs.Answer(dialog, -1, path);
                return "";
            case "cancel":
                if (dialog == null)
                    return "! no dialog is open";
                host.Dialogs.Dismiss(dialog);
                return "";
        }
        if (!ActionWords.Contains(word))
            return $"! unknown command \"{word}\" (help lists the commands)";
        if (dialog != null)
            return "! a dialog is open: answer it first (answer, prompt, file, cancel or back)";

        var screen = host.RenderOnUi();
        string? value = null;
        var spec = rest;
        if (word is "type" or "pick" or "slide")
        {
            (spec, value) = SplitValue(rest);
            if (value == null)
                return $"! {word} N|text = value";
        }
        var kinds = word switch
        {
            "tap" => TapKinds,
            "type" => ["entry", "editor"],
            "submit" => ["entry"],
            "pick" => ["picker"],
            "check" or "uncheck" => ["checkbox", "radio", "switch"],
            "slide" => ["slider", "stepper"],
            _ => ["item"],
        };
        var (target, error) = Find(screen, Unquote(spec), kinds);
        if (target == null)
            return error!;
        if (target.Element is VisualElement { IsEnabled: false } || target.Element is MenuItem { IsEnabled: false } || target.Cell is { IsEnabled: false })
            return $"! [{target.Number}] is disabled";

        switch (word)
        {
            case "tap":
                return Tap(target);
            case "type":
                if (target.Element is InputView { IsReadOnly: true })
                    return $"! [{target.Number}] is read-only";
                ((ITextInput)target.Element).Text = value!;
                return "";
            case "submit":
                if (target.Element is SearchBar searchBar)
                    ((ISearchBar)searchBar).SearchButtonPressed();
                else
                    ((IEntry)target.Element).Completed();
                return "";
            case "pick":
                var picker = (Picker)target.Element;
                var index = int.TryParse(value, out var i) ? i : picker.Items.IndexOf(picker.Items.FirstOrDefault(x => Same(x, value!)) ?? picker.Items.FirstOrDefault(x => Contains(x, value!)) ?? "\0");
                if (index < 0 || index >= picker.Items.Count)
                    return $"! [{target.Number}] has no item {value}";
                ((IPicker)picker).SelectedIndex = index;
                return "";
            case "check":
            case "uncheck":
                var on = word == "check";
                switch (target.Element)
                {
                    case CheckBox checkBox:
                        ((ICheckBox)checkBox).IsChecked = on;
                        break;
                    case RadioButton radio:
                        ((IRadioButton)radio).IsChecked = on;
                        break;
                    case Switch sw:
                        ((ISwitch)sw).IsOn = on;
                        break;
                }
                return "";
            case "slide":
                if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
                    return $"! {value} is no number";
                ((IRange)target.Element).Value = number;
                return "";
            default:
                return Select(target);
        }
    }

    static string Tap(ScreenTarget target)
    {
        switch (target.Element)
        {
            case IButton button when target.Kind is "button" or "imagebutton":
                button.Pressed();
                button.Released();
                button.Clicked();
                return "";
            case MenuItem item:
                ((IMenuItemController)item).Activate();
                return "";
        }
        if (target.Kind == "item")
            return Select(target);
        var view = (View)target.Element;
        var recognizers = (target.Span?.GestureRecognizers ?? view.GestureRecognizers).OfType<TapGestureRecognizer>().ToList();
        // Unlike a real touch in MAUI, this runs only each TapGestureRecognizer's Command when
        // CanExecute allows it. It never raises the recognizer's Tapped event. It also fires
        // recognizers whose NumberOfTapsRequired is above one, and it ignores every other kind of
        // gesture recognizer.
        foreach (var recognizer in recognizers.Where(r => r.Command?.CanExecute(r.CommandParameter) == true))
            recognizer.Command.Execute(recognizer.CommandParameter);
        return "";
    }

    static string Select(ScreenTarget target)
    {
        switch (target.List)
        {
            case ListView listView:
                if (target.Group >= 0)
                    listView.NotifyRowTapped(target.Group, target.Index, target.Cell);
                else
                    listView.NotifyRowTapped(target.Index, target.Cell);
                return "";
            case SelectableItemsView list when list.SelectionMode == SelectionMode.Single:
                list.SelectedItem = target.Item;
                return "";
            case SelectableItemsView list when list.SelectionMode == SelectionMode.Multiple:
                if (list.SelectedItems.Contains(target.Item!))
                    list.SelectedItems.Remove(target.Item!);
                else
                    list.SelectedItems.Add(target.Item!);
                return "";
            default:
                return "(this list does not select items; tap something inside the item instead)";
        }
    }

    static string Answer(AppHost host, PendingDialog? dialog, string spec)
    {
        if (dialog == null)
            return "! no dialog is open";
        if (dialog.Kind == DialogKind.PhotoPicker)
            return "! the photo picker takes file <path> or cancel";
        var buttons = dialog.Buttons.Select(ScreenRenderer.Readable).ToList();
        var index = int.TryParse(spec, out var n) && n >= 1 && n <= buttons.Count ? n - 1
            : buttons.FindIndex(b => Same(b, spec)) is var exact and >= 0 ? exact
            : buttons.FindIndex(b => Contains(b, spec));
        if (index < 0)
            return $"! the dialog has no button {spec}";
        host.Dialogs.Answer(dialog, index);
        return "";
    }

    static (ScreenTarget? Target, string? Error) Find(Screen screen, string spec, string[] kinds)
    {
        if (int.TryParse(spec, out var number))
        {
            var byNumber = screen.Targets.FirstOrDefault(t => t.Number == number);
            if (byNumber == null)
                return (null, $"! there is no [{number}] on the screen");
            return kinds.Contains(byNumber.Kind) ? (byNumber, null) : (null, $"! [{number}] is a {byNumber.Kind}, not a {string.Join("/", kinds)}");
        }
        var candidates = screen.Targets.Where(t => kinds.Contains(t.Kind)).ToList();
        var found = candidates.FirstOrDefault(t => t.Names.Any(n => Same(n, spec)))
            ?? candidates.FirstOrDefault(t => t.Names.Any(n => Contains(n, spec)));
        return found != null ? (found, null) : (null, $"! no {string.Join("/", kinds)} \"{spec}\" on the screen");
    }

    static bool Same(string a, string b) => string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);

    static bool Contains(string a, string b) => b.Length > 0 && a.Contains(b.Trim(), StringComparison.OrdinalIgnoreCase);

    /// <summary>"N = value", "text = value" or "N value".</summary>
    static (string Spec, string? Value) SplitValue(string rest)
    {
        var eq = rest.IndexOf('=');
        if (eq >= 0)
            return (rest[..eq].Trim(), Unquote(rest[(eq + 1)..]));
        var space = rest.IndexOf(' ');
        if (space > 0 && int.TryParse(rest[..space], out _))
            return (rest[..space], Unquote(rest[(space + 1)..]));
        return (rest, null);
    }

    public static string Unquote(string text)
    {
        text = text.Trim();
        return text.Length >= 2 && text[0] == '"' && text[^1] == '"' ? text[1..^1] : text;
    }
}
