// Stands in for the phone's screen: prints the top page (modal popups first) as text, walking the visual tree (control
// templates included) and the items of lists (through their item templates), and numbers what the user can act on.
using System.Collections;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace Stoercode.Host;

/// <summary>Something on the screen that a command can act on; its number is shown as [N].</summary>
public sealed class ScreenTarget
{
    public int Number { get; internal set; }

    /// <summary>button, imagebutton, tap, toolbar, entry, editor, picker, checkbox, radio, switch, slider, stepper or item.</summary>
    public required string Kind { get; init; }

    public required BindableObject Element { get; init; }

    /// <summary>The texts the element can be addressed by (its text, placeholder, title, automation id, ...).</summary>
    public required IReadOnlyList<string> Names { get; init; }

    /// <summary>A tappable span of a label (<see cref="Element"/> is then the label).</summary>
    public Span? Span { get; init; }

    /// <summary>List items: the list, the item, its group (-1: not grouped) and index.</summary>
    public Element? List { get; init; }

    public object? Item { get; init; }

    public int Group { get; init; } = -1;

    public int Index { get; init; }

    public Cell? Cell { get; init; }
}

/// <summary>One rendering of the screen.</summary>
public sealed class Screen
{
    public required string Text { get; init; }

    public required IReadOnlyList<ScreenTarget> Targets { get; init; }
}

/// <summary>Renders pages as text. Runs on the UI thread.</summary>
sealed class ScreenRenderer
{
    sealed class Entry(int depth, string text, ScreenTarget? target = null)
    {
        public int Depth = depth;
        public string Text = text;
        public ScreenTarget? Target = target;
    }

    sealed class Realized
    {
        public readonly List<(object? Data, Element? View)> Views = new();
    }

    readonly ConditionalWeakTable<ItemsView, Realized> _realized = new();
    List<Entry> _entries = new();

    public Screen Render(Window window, Page? top, PendingDialog? dialog, int dialogCount)
    {
        _entries = new List<Entry>();
        if (top == null)
            Line(0, "(no page shown)");
        else
        {
            Line(0, $"== {top.GetType().Name}{(string.IsNullOrEmpty(top.Title) ? "" : $" \"{Readable(top.Title)}\"")} ==");
            Line(0, "stack: " + Describe(window));
            foreach (var item in top.ToolbarItems)
                Target(0, new ScreenTarget { Kind = "toolbar", Element = item, Names = Names(item.Text, item.AutomationId) },
                    $"\"{Readable(item.Text)}\"{(item.IsEnabled ? "" : " (disabled)")}");
            foreach (var child in ((IVisualTreeElement)top).GetVisualChildren())
                if (child is Element e)
                    Walk(e, 1);
        }
        // A phone draws a dialog over the page; here its text is only appended below, and the
        // page's lines and numbered targets stay listed above it.
        if (dialog != null)
        {
            Line(0, "");
            foreach (var line in dialog.Text.Split('\n'))
                Line(0, line);
            if (dialogCount > 1)
                Line(0, $"({dialogCount} dialogs open; the top one is shown)");
        }

        var targets = new List<ScreenTarget>();
        var text = new StringBuilder();
        foreach (var entry in _entries)
        {
            var line = entry.Text;
            if (entry.Target != null)
            {
                targets.Add(entry.Target);
                entry.Target.Number = targets.Count;
                line = $"[{targets.Count}] {entry.Target.Kind} {line}";
            }
            var indent = new string(' ', entry.Depth * 2);
            foreach (var part in line.Replace("\r", "").Split('\n'))
                text.Append(indent).Append(part.TrimEnd()).Append('\n');
        }
        return new Screen { Text = text.ToString(), Targets = targets };
    }

    static string Describe(Window window)
    {
        var s = Describe(window.Page);
        var modal = window.Navigation.ModalStack;
        if (modal.Count > 0)
            s += " | modal: " + string.Join(" > ", modal.Select(Describe));
        return s;
    }

    static string Describe(Page? page) => page switch
    {
        null => "(none)",
        NavigationPage n => $"{n.GetType().Name}[{string.Join(" > ", n.Navigation.NavigationStack.Select(Describe))}]",
        _ => page.GetType().Name,
    };

    #region Walking

    void Line(int depth, string text) => _entries.Add(new Entry(depth, text));

    void Target(int depth, ScreenTarget target, string text) => _entries.Add(new Entry(depth, text, target));

    void Walk(Element element, int depth)
    {
        if (element is VisualElement { IsVisible: false })
            return;
        switch (element)
        {
            case Label label:
                RenderLabel(label, depth);
                return;
            case Button b:
                Target(depth, new ScreenTarget { Kind = "button", Element = b, Names = Names(b.Text, Source(b.ImageSource), b.AutomationId, SemanticProperties.GetDescription(b)) },
                    $"\"{Readable(string.IsNullOrEmpty(b.Text) ? Source(b.ImageSource) : b.Text)}\"{Flags(b)}");
                return;
            case ImageButton ib:
                Target(depth, new ScreenTarget { Kind = "imagebutton", Element = ib, Names = Names(Source(ib.Source), ib.AutomationId, SemanticProperties.GetDescription(ib)) },
                    $"\"{Readable(Source(ib.Source))}\"{Flags(ib)}");
                return;
            case Microsoft.Maui.Controls.Entry en:
                Target(depth, new ScreenTarget { Kind = "entry", Element = en, Names = Names(en.Placeholder, en.AutomationId, Neighbour(en)) },
                    $"\"{Readable(en.Placeholder)}\" = \"{en.Text}\"{(en.IsPassword ? " (password)" : "")}{(en.IsReadOnly ? " (read-only)" : "")}{Flags(en)}");
                return;
            case Editor ed:
                Target(depth, new ScreenTarget { Kind = "editor", Element = ed, Names = Names(ed.Placeholder, ed.AutomationId, Neighbour(ed)) },
                    $"\"{Readable(ed.Placeholder)}\" = \"{ed.Text}\"{(ed.IsReadOnly ? " (read-only)" : "")}{Flags(ed)}");
                return;
            case SearchBar sb:
                Target(depth, new ScreenTarget { Kind = "entry", Element = sb, Names = Names(sb.Placeholder, sb.AutomationId) },
                    $"\"{Readable(sb.Placeholder)}\" = \"{sb.Text}\" (search){Flags(sb)}");
                return;
            case Picker p:
                // The options are printed with the picker itself, each with its index from 0,
                // whereas on a phone a picker shows its options only once it is opened.
                var selected = p.SelectedIndex >= 0 && p.SelectedIndex < p.Items.Count ? p.Items[p.SelectedIndex] : null;
                Target(depth, new ScreenTarget { Kind = "picker", Element = p, Names = Names(p.Title, p.AutomationId, Neighbour(p)) },
                    $"\"{Readable(p.Title)}\" = {(selected == null ? "(none)" : $"\"{Readable(selected)}\"")}{Flags(p)}");
                Line(depth + 2, "options: " + string.Join(" | ", p.Items.Select((item, i) => $"{i} \"{Readable(item)}\"")));
                return;
            case CheckBox cb:
                Target(depth, new ScreenTarget { Kind = "checkbox", Element = cb, Names = Names(cb.AutomationId, Neighbour(cb)) },
                    $"[{(cb.IsChecked ? "x" : " ")}]{Quoted(Neighbour(cb))}{Flags(cb)}");
                return;
            case RadioButton rb:
                var content = rb.Content is View ? Summary((Element)rb.Content) : rb.Content?.ToString();
                Target(depth, new ScreenTarget { Kind = "radio", Element = rb, Names = Names(content, rb.Value?.ToString(), rb.AutomationId) },
                    $"({(rb.IsChecked ? "*" : " ")}){Quoted(content)}{Flags(rb)}");
                return;
            case Switch sw:
                Target(depth, new ScreenTarget { Kind = "switch", Element = sw, Names = Names(sw.AutomationId, Neighbour(sw)) },
                    $"{(sw.IsToggled ? "on" : "off")}{Quoted(Neighbour(sw))}{Flags(sw)}");
                return;
            case Slider sl:
                Target(depth, new ScreenTarget { Kind = "slider", Element = sl, Names = Names(sl.AutomationId, Neighbour(sl)) },
                    $"{sl.Value:0.##} ({sl.Minimum:0.##}..{sl.Maximum:0.##}){Quoted(Neighbour(sl))}{Flags(sl)}");
                return;
            case Stepper st:
                Target(depth, new ScreenTarget { Kind = "stepper", Element = st, Names = Names(st.AutomationId, Neighbour(st)) },
                    $"{st.Value:0.##} ({st.Minimum:0.##}..{st.Maximum:0.##}, step {st.Increment:0.##}){Quoted(Neighbour(st))}{Flags(st)}");
                return;
            case ListView lv:
                RenderListView(lv, depth);
                return;
            case ItemsView iv:
                RenderItemsView(iv, depth);
                return;
            case Image img when !IsTappable(img):
                Line(depth, $"image {Readable(Source(img.Source))}");
                return;
            case ProgressBar pb:
                Line(depth, $"progress {pb.Progress * 100:0}%");
                return;
            case ActivityIndicator ai:
                if (ai.IsRunning)
                    Line(depth, "(busy indicator running)");
                return;
            case WebView wv:
                // A WebView is not laid out or run here. A URL source prints only the URL. An HTML
                // source prints its text, with script and style blocks and all tags removed,
                // entities decoded and whitespace collapsed to single spaces.
                Line(depth, "web: " + WebText(wv.Source));
                return;
        }
        var childDepth = depth;
        if (element is View view && IsTappable(view))
        {
            var summary = view is Image image ? Readable(Source(image.Source)) : Summary(view);
            Target(depth, new ScreenTarget { Kind = "tap", Element = view, Names = Names(summary, view.AutomationId) }, $"\"{summary}\"{Flags(view)}");
            childDepth++;
        }
        foreach (var child in ((IVisualTreeElement)element).GetVisualChildren())
            if (child is Element e)
                Walk(e, childDepth);
    }

    void RenderLabel(Label label, int depth)
    {
        var text = Readable(LabelText(label));
        if (IsTappable(label))
            Target(depth, new ScreenTarget { Kind = "tap", Element = label, Names = Names(text, label.AutomationId) }, $"\"{text}\"{Flags(label)}");
        else if (!string.IsNullOrWhiteSpace(text))
            Line(depth, text);
        if (label.FormattedText == null)
            return;
        foreach (var span in label.FormattedText.Spans)
            if (span.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                Target(depth + 1, new ScreenTarget { Kind = "tap", Element = label, Span = span, Names = Names(Readable(span.Text)) }, $"\"{Readable(span.Text)}\"");
    }

    void RenderListView(ListView lv, int depth)
    {
        RenderHeaderOrFooter(lv.Header, depth);
        // Every cell of the ListView is read and printed here, not only the cells a phone would
        // have on screen at the time.
        var items = ((ITemplatedItemsView<Cell>)lv).TemplatedItems;
        if (lv.IsGroupingEnabled)
        {
            Line(depth, $"list: {items.Count} groups");
            for (var g = 0; g < items.Count; g++)
            {
                var group = items.GetGroup(g);
                if (group.HeaderContent is Cell header)
                    Line(depth + 1, "group " + Summary(header));
                for (var i = 0; i < group.Count; i++)
                    RenderCell(lv, group[i], g, i, depth + 1);
            }
        }
        else
        {
            Line(depth, $"list: {items.Count} items");
            for (var i = 0; i < items.Count; i++)
                RenderCell(lv, items[i], -1, i, depth + 1);
        }
        RenderHeaderOrFooter(lv.Footer, depth);
    }

    void RenderCell(ListView lv, Cell cell, int group, int index, int depth)
    {
        var selected = lv.SelectedItem != null && Equals(lv.SelectedItem, cell.BindingContext);
        var body = cell is TextCell tc ? Names(tc.Text, tc.Detail).Select(Readable).ToList() : null;
        var summary = body != null ? string.Join(" | ", body) : Summary(cell);
        ItemWithContent(depth, new ScreenTarget
        {
            Kind = "item", Element = cell, List = lv, Item = cell.BindingContext, Group = group, Index = index, Cell = cell, Names = Names(summary),
        }, $"{index + 1}: \"{summary}\"{(selected ? " (selected)" : "")}{(cell.IsEnabled ? "" : " (disabled)")}", cell is ViewCell vc ? vc.View : null);
    }

    void RenderItemsView(ItemsView iv, int depth)
    {
        var structured = iv as StructuredItemsView;
        RenderHeaderOrFooter(structured?.Header, depth);
        var rows = new List<(object? Data, DataTemplate? Template, bool Header)>();
        if (iv is GroupableItemsView { IsGrouped: true } grouped)
        {
            foreach (var group in iv.ItemsSource?.Cast<object?>() ?? [])
            {
                rows.Add((group, grouped.GroupHeaderTemplate, true));
                foreach (var item in (group as IEnumerable)?.Cast<object?>() ?? [])
                    rows.Add((item, iv.ItemTemplate, false));
            }
        }
        else
            foreach (var item in iv.ItemsSource?.Cast<object?>() ?? [])
                rows.Add((item, iv.ItemTemplate, false));

        // Every row of ItemsSource gets its own view, made from its template and kept as a logical
        // child of the list until the data at that row changes. All items are therefore printed at
        // once, unlike a real CollectionView, which creates views only for rows near the visible
        // area and recycles them while scrolling.
        var realized = _realized.GetOrCreateValue(iv);
        for (var r = 0; r < rows.Count; r++)
        {
            if (r < realized.Views.Count && ReferenceEquals(realized.Views[r].Data, rows[r].Data))
                continue;
            if (r < realized.Views.Count && realized.Views[r].View is { } old)
                iv.RemoveLogicalChild(old);
            var view = Realize(iv, rows[r].Data, rows[r].Template);
            if (r < realized.Views.Count)
                realized.Views[r] = (rows[r].Data, view);
            else
                realized.Views.Add((rows[r].Data, view));
        }
        while (realized.Views.Count > rows.Count)
        {
            if (realized.Views[^1].View is { } old)
                iv.RemoveLogicalChild(old);
            realized.Views.RemoveAt(realized.Views.Count - 1);
        }

        var itemCount = rows.Count(r => !r.Header);
        Line(depth, $"list: {itemCount} items");
        if (itemCount == 0)
        {
            if (iv.EmptyView is View emptyView)
                Walk(emptyView, depth + 1);
            else if (iv.EmptyView != null)
                Line(depth + 1, Readable(iv.EmptyView.ToString()));
        }
        var selectable = iv as SelectableItemsView;
        int groupIndex = -1, index = 0;
        for (var r = 0; r < rows.Count; r++)
        {
            var view = realized.Views[r].View;
            var data = rows[r].Data;
            if (rows[r].Header)
            {
                groupIndex++;
                index = 0;
                Line(depth + 1, "group " + (view != null ? Summary(view) : Readable(data?.ToString())));
                continue;
            }
            var summary = view != null ? Summary(view) : Readable(data?.ToString());
            var selected = selectable != null && data != null
                && (Equals(selectable.SelectedItem, data) || selectable.SelectedItems?.Contains(data) == true);
            ItemWithContent(groupIndex >= 0 ? depth + 2 : depth + 1, new ScreenTarget
            {
                Kind = "item", Element = iv, List = iv, Item = data, Group = groupIndex, Index = index, Names = Names(summary),
            }, $"{index + 1}: \"{summary}\"{(selected ? " (selected)" : "")}", view);
            index++;
        }
        RenderHeaderOrFooter(structured?.Footer, depth);
    }

    static Element? Realize(ItemsView owner, object? data, DataTemplate? template)
    {
        if (template is DataTemplateSelector selector)
            template = selector.SelectTemplate(data, owner);
        if (template == null)
            return null;
        var content = template.CreateContent();
        Element? view = content as View ?? (content as ViewCell)?.View;
        if (view == null)
            return null;
        view.BindingContext = data;
        owner.AddLogicalChild(view);
        return view;
    }

    /// <summary>An item line, followed by its content when that holds something to act on (else the item's summary says it all).</summary>
    void ItemWithContent(int depth, ScreenTarget target, string text, Element? content)
    {
        Target(depth, target, text);
        if (content == null)
            return;
        var outer = _entries;
        _entries = new List<Entry>();
        Walk(content, depth + 1);
        var inner = _entries;
        _entries = outer;
        if (inner.Any(e => e.Target != null))
            _entries.AddRange(inner);
    }

    void RenderHeaderOrFooter(object? value, int depth)
    {
        if (value is Element e)
            Walk(e, depth);
        else if (value != null)
            Line(depth, Readable(value.ToString()));
    }

    #endregion

    #region Texts

    static bool IsTappable(View view) => view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

    static string Flags(VisualElement e) => e.IsEnabled ? "" : " (disabled)";

    static string Quoted(string? text) => string.IsNullOrEmpty(text) ? "" : $" \"{text}\"";

    static IReadOnlyList<string> Names(params string?[] names) =>
        names.Where(n => !string.IsNullOrWhiteSpace(n)).Select(n => n!).Distinct().ToList();

    static string LabelText(Label label) =>
        label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text ?? "";

    /// <summary>The text of a label right before or after a control in its layout (what names a check box or switch).</summary>
    static string? Neighbour(View view)
    {
        if (view.Parent is not Layout layout)
            return null;
        var i = layout.Children.IndexOf(view);
        foreach (var j in new[] { i + 1, i - 1 })
            if (j >= 0 && j < layout.Children.Count && layout.Children[j] is Label { IsVisible: true } label)
                return Readable(LabelText(label));
        return null;
    }

    /// <summary>The visible texts inside an element, joined.</summary>
    internal static string Summary(Element element)
    {
        var texts = new List<string>();
        Collect(element, texts);
        var s = string.Join(" | ", texts);
        return s.Length > 120 ? s[..117] + "..." : s;
    }

    static void Collect(Element element, List<string> texts)
    {
        if (element is VisualElement { IsVisible: false })
            return;
        var text = element switch
        {
            Label l => LabelText(l),
            Button b => string.IsNullOrEmpty(b.Text) ? null : b.Text,
            Microsoft.Maui.Controls.Entry en => en.Text,
            TextCell tc => tc.Text,
            _ => null,
        };
        if (!string.IsNullOrWhiteSpace(text))
            texts.Add(Readable(text.Replace("\n", " ")));
        if (element is Label or Button)
            return;
        foreach (var child in ((IVisualTreeElement)element).GetVisualChildren())
            if (child is Element e)
                Collect(e, texts);
    }

    static string Source(ImageSource? source) => source switch
    {
        null => "",
        FileImageSource f => f.File,
        UriImageSource u => u.Uri?.ToString() ?? "",
        FontImageSource g => g.Glyph,
        StreamImageSource => "(image data)",
        _ => source.ToString() ?? "",
    };

    static string WebText(WebViewSource? source) => source switch
    {
        UrlWebViewSource u => u.Url,
        HtmlWebViewSource h => Regex.Replace(
            System.Net.WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(h.Html ?? "", "<(script|style)[^>]*>.*?</\\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase), "<[^>]+>", " ")),
            "\\s+", " ").Trim(),
        _ => "",
    };

    /// <summary>Text as printed: icon-font glyphs (private use characters) become &lt;U+XXXX&gt;.</summary>
    public static string Readable(string? text)
    {
        if (string.IsNullOrEmpty(text))
            return "";
        var sb = new StringBuilder();
        foreach (var c in text)
            sb.Append(c >= '\uE000' && c <= '\uF8FF' ? $"<U+{(int)c:X4}>" : c.ToString());
        return sb.ToString();
    }

    #endregion
}
