// Stands in for the phone's screen and finger: prints what a page shows as text, in order, and
// taps, fills in or scans on it, through the commands, events and values the page itself binds.
using System.Collections;
using System.Text;
using System.Windows.Input;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;

namespace Bririvo.Host;

public static class PageDriver
{
    public static string Print(Page page)
    {
        var text = new StringBuilder();
        text.AppendLine("== " + (page.Title ?? page.GetType().Name) + " ==");
        foreach (var (element, line) in Walk(page))
            // A badge's dot shows on the line of the button it marks.
            if (element is Ellipse && line != null)
                text.Insert(text.Length - 1, " •");
            else if (line != null)
                text.AppendLine(line);
        return text.ToString();
    }

    /// <summary>The visible elements in order, each with the line that shows it (or null).</summary>
    public static IEnumerable<(Element Element, string? Line)> Walk(Element root, string indent = "")
    {
        if (root is VisualElement { IsVisible: false })
            yield break;
        var line = Describe(root);
        yield return (root, line == null ? null : indent + line);

        if (root is ItemsView or ListView)
        {
            var (header, headerTemplate, footer, footerTemplate) = root switch
            {
                StructuredItemsView items => (items.Header, items.HeaderTemplate, items.Footer, items.FooterTemplate),
                ListView view => (view.Header, view.HeaderTemplate, view.Footer, view.FooterTemplate),
                _ => (null, null, null, null)
            };
            foreach (var pair in End(root, header, headerTemplate) is { } top ? Walk(top, indent) : [])
                yield return pair;
            foreach (var (item, view) in Items(root))
                foreach (var pair in view == null ? [(root, indent + "- " + item)] : Walk(view, indent + "- "))
                    yield return pair;
            foreach (var pair in End(root, footer, footerTemplate) is { } bottom ? Walk(bottom, indent) : [])
                yield return pair;
            yield break;
        }

        var children = root is IVisualTreeElement tree ? tree.GetVisualChildren().OfType<Element>() : [];
        foreach (var child in children.ToList())
            foreach (var pair in Walk(child, indent))
                yield return pair;
    }

    private static string? Describe(Element element) => element switch
    {
        Label label => Text(label.FormattedText?.ToString() ?? label.Text) ?? (label.GestureRecognizers.Count > 0 ? Icon(label.Text) : null),
        Button button => Text(button.Text) is { } t ? $"[{t}]" : Icon(button.Text),
        ImageButton image => Icon((image.Source as FontImageSource)?.Glyph),
        WebView web => web.Source is UrlWebViewSource url ? "web: " + url.Url : null,
        Entry entry => $"{Name(entry)}: {entry.Text ?? "(" + entry.Placeholder + ")"}",
        Editor editor => $"{Name(editor)}: {editor.Text ?? "(" + editor.Placeholder + ")"}",
        CheckBox box => $"{Name(box)} [{(box.IsChecked ? "x" : " ")}]",
        Switch toggle => $"{Name(toggle)} [{(toggle.IsToggled ? "on" : "off")}]",
        DatePicker date => $"{Name(date)}: {date.Date:dd.MM.yyyy}",
        SearchBar search => $"{Name(search)}: {search.Text ?? "(" + search.Placeholder + ")"}",
        Ellipse => "•",
        _ => null
    };

    /// <summary>The text as one line; an icon glyph (a private-use character) is no text (a tappable one is named by Icon).</summary>
    private static string? Text(string? text)
        => string.IsNullOrWhiteSpace(text) || text.Trim().All(c => c >= '\uE000' && c <= '\uF8FF') ? null : text.Trim().Replace("\n", " ");

    /// <summary>An icon glyph as [KEY], KEY being the app's string resource that holds it (null if none does).</summary>
    private static string? Icon(string? glyph)
    {
        var resources = Application.Current!.Resources;
        return string.IsNullOrWhiteSpace(glyph) ? null
            : Keys(resources).FirstOrDefault(k => resources.TryGetValue(k, out var value) && glyph.Equals(value)) is { } key ? $"[{key}]" : null;
    }

    private static IEnumerable<string> Keys(ResourceDictionary dictionary) => dictionary.Keys.Concat(dictionary.MergedDictionaries.SelectMany(Keys));

    private static string Name(Element element) => element.StyleId ?? element.AutomationId ?? element.GetType().Name;

    /// <summary>A list's items (and group headers), each with the view its template makes for it.</summary>
    private static IEnumerable<(object Item, Element? View)> Items(Element list)
    {
        var (source, template, header) = list switch
        {
            GroupableItemsView { IsGrouped: true } items => (items.ItemsSource, items.ItemTemplate, items.GroupHeaderTemplate ?? new DataTemplate()),
            ItemsView items => (items.ItemsSource, items.ItemTemplate, null),
            ListView { IsGroupingEnabled: true } view => (view.ItemsSource, view.ItemTemplate, view.GroupHeaderTemplate ?? new DataTemplate()),
            ListView view => (view.ItemsSource, view.ItemTemplate, null),
            _ => (null, null, null)
        };
        foreach (var entry in source?.Cast<object>() ?? [])
            foreach (var (item, chosen) in header != null && entry is IEnumerable group
                ? group.Cast<object>().Select(o => (o, template)).Prepend((entry, header))
                : [(entry, template)])
            {
                var view = (chosen is DataTemplateSelector selector ? selector.SelectTemplate(item, list) : chosen)?.CreateContent() switch
                {
                    ViewCell cell => cell.View,
                    Element e => e,
                    _ => null
                };
                if (view != null)
                {
                    view.BindingContext = item;
                    view.Parent = list;
                    // A group header shows, but only an item can be selected.
                    if (chosen == template)
                        ItemOf.AddOrUpdate(view, item);
                }
                if (view != null || chosen == template)
                    yield return (item, view);
            }
    }

    /// <summary>A list's header or footer: its template's view bound to it, or the view it is.</summary>
    private static Element? End(Element list, object? end, DataTemplate? template)
    {
        if (template?.CreateContent() is View made)
        {
            made.BindingContext = end;
            made.Parent = list;
            return made;
        }
        if (end is View view)
            view.Parent ??= list;
        return end as View;
    }

    private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Element, object> ItemOf = new();

    /// <summary>
    /// Taps the first element whose whole text is the text (or else the first showing it): its command,
    /// click, tap gesture or list selection. An item of a list that can't select takes only its own tap.
    /// </summary>
    public static void Tap(Page page, string text)
    {
        var shown = Walk(page).Where(p => p.Line != null).ToList();
        var found = shown.FirstOrDefault(p => Whole(p.Line!).Equals(text, StringComparison.OrdinalIgnoreCase)).Element
            ?? shown.FirstOrDefault(p => p.Line!.Contains(text, StringComparison.OrdinalIgnoreCase)).Element
            ?? throw new InvalidOperationException($"Nothing on the page shows \"{text}\"");
        for (var element = found; element != null; element = element.Parent)
        {
            var isItem = ItemOf.TryGetValue(element, out var item);
            if (isItem && CanSelect(element.Parent))
            {
                Select(element.Parent, item!);
                return;
            }
            if (element is VisualElement { IsEnabled: true } and IButtonController button)
            {
                button.SendClicked();
                return;
            }
            if (element is CheckBox box)
            {
                box.IsChecked = !box.IsChecked;
                return;
            }
            if (element is View view && TryGesture(view))
                return;
            if (isItem)
                throw new InvalidOperationException($"\"{text}\" is in a list that can't select, and its item takes no tap");
        }
        throw new InvalidOperationException($"\"{text}\" can't be tapped");
    }

    /// <summary>A line's text without its list marks and button brackets.</summary>
    private static string Whole(string line)
    {
        while (line.StartsWith("- "))
            line = line[2..];
        return line.StartsWith('[') && line.EndsWith(']') ? line[1..^1] : line;
    }

    private static bool CanSelect(Element list)
        => list is SelectableItemsView { SelectionMode: not SelectionMode.None } or ListView { SelectionMode: not ListViewSelectionMode.None };

    private static void Select(Element list, object item)
    {
        if (list is SelectableItemsView selectable)
            selectable.SelectedItem = item;
        else if (list is ListView view)
            view.SelectedItem = item;
    }

    private static bool TryGesture(View view)
    {
        foreach (var gesture in view.GestureRecognizers.OfType<TapGestureRecognizer>())
        {
            var sendTapped = typeof(TapGestureRecognizer).GetMethod("SendTapped", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)!;
            sendTapped.Invoke(gesture, sendTapped.GetParameters().Select((p, i) => i == 0 ? view : null).ToArray());
            return true;
        }
        foreach (var behavior in view.Behaviors)
            if (behavior.GetType().GetProperty("Command")?.GetValue(behavior) is ICommand command)
            {
                command.Execute(behavior.GetType().GetProperty("CommandParameter")?.GetValue(behavior));
                return true;
            }
        return false;
    }

    /// <summary>
    /// Sets the main value of the element named name (or else of the input whose placeholder is name):
    /// text, check, toggle, date or selected date.
    /// </summary>
    public static void Set(Page page, string name, string value)
    {
        var element = Walk(page).Select(p => p.Element).Prepend(page).Select(e => Find(e, name)).FirstOrDefault(e => e != null)
            ?? Walk(page).Select(p => p.Element).OfType<InputView>().FirstOrDefault(i => i.Placeholder == name)
            ?? throw new InvalidOperationException($"No element named {name}");
        switch (element)
        {
            case InputView input: input.Text = value; break;
            case CheckBox box: box.IsChecked = bool.Parse(value); break;
            case Switch toggle: toggle.IsToggled = bool.Parse(value); break;
            case DatePicker date: date.Date = DateTime.Parse(value); break;
            default:
                var property = element.GetType().GetProperty("SelectedDate") ?? throw new InvalidOperationException($"{name} takes no value");
                property.SetValue(element, DateTime.Parse(value));
                break;
        }
    }

    private static Element? Find(Element element, string name)
        => element.StyleId == name || element.AutomationId == name ? element : element.FindByName(name) as Element;

    /// <summary>Hands a scanned text to the camera reader on the page.</summary>
    public static void Scan(Page page, string text)
    {
        var reader = ((IElementController)page).Descendants().OfType<ZXing.Net.Maui.Controls.CameraBarcodeReaderView>().FirstOrDefault()
            ?? throw new InvalidOperationException("No camera reader on the page");
        reader.Scan(text);
    }
}
