// Stand-in for the phone's screen and the user's finger: shows the visible page as numbered text lines
// and acts on them (tap, type, pick, check, back), all on the host's UI thread.
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;
using Microsoft.Extensions.DependencyInjection;

namespace QuateRenPelraNex.Host;

public sealed class HostSession
{
    readonly UiThread _ui;
    readonly Action<string> _output;
    readonly List<string> _events = new();
    internal readonly HostConnectivity Network = new();
    List<Line> _shown = new();
    VisualElement _focused;

    public Window Window { get; private set; }

    internal HostSession(UiThread ui, Action<string> output)
    {
        _ui = ui;
        _output = output;
    }

    /// <summary>What the app asked of the device so far (opened URLs, dialled numbers, shares, notifications, toasts).</summary>
    public IReadOnlyList<string> Events { get { lock (_events) return _events.ToList(); } }

    internal void Report(string line)
    {
        lock (_events) _events.Add(line);
        _output?.Invoke(line);
    }

    internal void OpenWindow(IServiceProvider services)
    {
        var app = services.GetRequiredService<IApplication>();
        if (Application.Current == null) Application.Current = (Application)app;
        Window = (Window)app.CreateWindow(new ActivationState(new MauiContext(services)));
        ((IWindow)Window).Created();
        ((IWindow)Window).Activated();
    }

    public Task<T> RunOnUi<T>(Func<T> work) => _ui.Invoke(work);
    public Task<T> RunOnUi<T>(Func<Task<T>> work) => _ui.Invoke(work);
    public Task RunOnUi(Func<Task> work) => _ui.Invoke(async () => { await work(); return 0; });

    public Task<string> Show() => _ui.Invoke(() => Print(_shown = Describe()));

    public Task<string> Tap(string target) => Act(target, line => line.Target switch
    {
        VisualElement { IsEnabled: false } => "disabled",
        IButton button => Do(button.Clicked),
        Switch s => Do(() => s.IsToggled = !s.IsToggled),
        CheckBox c => Do(() => c.IsChecked = !c.IsChecked),
        InputView input => Do(() => Focus(input)),
        Item item => TapItem(item),
        Link link => Do(() => ((IWebViewController)link.Web).SendNavigating(new WebNavigatingEventArgs(WebNavigationEvent.NewPage, null, link.Url))),
        View view => Do(() => SendTaps(view, line.Taps)),
        _ => "nothing to tap",
    });

    public Task<string> Type(string target, string text) => Act(target, line => line.Target is InputView input
        ? Do(() => { Focus(input); input.Text = text; })
        : "not an entry");

    public Task<string> Enter(string target) => Act(target, line => line.Target is IEntry entry ? Do(entry.Completed) : "not an entry");

    public Task<string> Check(string target) => Tap(target);

    public Task<string> Pick(string target, string choice) => Act(target, line =>
    {
        switch (line.Target)
        {
            case Picker picker:
                var index = int.TryParse(choice, out var n) && n >= 1 && n <= picker.Items.Count ? n - 1 : Find(picker.Items, choice);
                return index < 0 ? $"no item '{choice}'" : Do(() => picker.SelectedIndex = index);
            case DatePicker date:
                // The date is parsed from text in the invariant culture, where on the phone the
                // user picks it from a calendar dialog; text that does not parse throws
                // FormatException.
                return Do(() => date.Date = DateTime.Parse(choice, CultureInfo.InvariantCulture));
            case TimePicker time:
                return Do(() => time.Time = TimeSpan.Parse(choice, CultureInfo.InvariantCulture));
            default:
                return "not a picker";
        }
    });

    /// <summary>The phone's back key: the top popup handles it or is closed, else the window's page handles it.</summary>
    public Task<string> Back() => Settled(_ui.Invoke(() =>
    {
        if (TopPopup() is Page popup)
        {
            if (!popup.SendBackButtonPressed()) Popups().GetType().GetMethod("PopAsync")!.Invoke(Popups(), [true]);
        }
        else if (OpenFlyout(Window?.Page?.Navigation.ModalStack.LastOrDefault() ?? Window?.Page) is FlyoutPage flyout)
            flyout.IsPresented = false;
        else if (Window != null && !((IWindow)Window).BackButtonClicked())
            Report("[back] not handled: the app would go to the background");
        return "";
    }));

    /// <summary>A push message arrives; Firebase delivers it on a worker thread, as on the phone.</summary>
    public Task<string> Push(IDictionary<string, string> data) => Settled(Task.Run(() => { AppStart.Push(this, data); return ""; }));

    /// <summary>The user taps a posted notification (by the number the host printed, or its title): Android sends its content intent.</summary>
    public Task<string> Open(string notification) => Settled(_ui.Invoke(() =>
    {
        var manager = (Android.App.NotificationManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.NotificationService);
        var (id, posted) = manager.Active.LastOrDefault(n => n.Key.ToString() == notification || n.Value.ContentTitle?.Contains(notification, StringComparison.OrdinalIgnoreCase) == true);
        if (posted?.ContentIntent == null) return $"no notification '{notification}' to open";
        if (posted.AutoCancel) manager.Cancel(id);
        posted.ContentIntent.Send();
        return "";
    }));

    public Task<string> SetOnline(bool online) => Settled(_ui.Invoke(() => { Network.SetOnline(online); return ""; }));

    public async Task<string> WaitAsync(TimeSpan time)
    {
        await Task.Delay(time);
        return await Settled(Task.FromResult(""));
    }

    /// <summary>Waits until the visible page shows the text; throws with the page when it does not in time.</summary>
    public async Task<string> WaitFor(string text, TimeSpan timeout)
    {
        var until = DateTime.UtcNow + timeout;
        while (true)
        {
            var page = await Show();
            if (page.Contains(text, StringComparison.OrdinalIgnoreCase)) return page;
            if (DateTime.UtcNow > until) throw new TimeoutException($"'{text}' not shown in {timeout}; the screen:\n{page}");
            await Task.Delay(100);
        }
    }

    /// <summary>Runs one typed command and returns the page after it (empty for an unknown command).</summary>
    public Task<string> Run(string command)
    {
        var words = command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string Arg(int i) => words.Length > i ? words[i] : "";
        string Rest(int i) => string.Join(' ', words.Skip(i));
        return Arg(0) switch
        {
            "show" => Show(),
            "tap" or "check" => Tap(Rest(1)),
            "type" => Type(Arg(1), Arg(2)),
            "enter" => Enter(Arg(1)),
            "pick" => Pick(Arg(1), Arg(2)),
            "back" => Back(),
            "open" => Open(Rest(1)),
            "push" => Push(command.Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1).Select(p => p.Split('=', 2))
                .ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : "")),
            "wait" => WaitAsync(TimeSpan.FromSeconds(double.Parse(Arg(1) is "" ? "1" : Arg(1), CultureInfo.InvariantCulture))),
            "net" => SetOnline(Arg(1) != "off"),
            _ => Task.FromResult("commands: show | tap N|text | type N text | enter N | pick N item | check N | back | push key=value ... | open N|title | wait SECONDS | net on|off | quit"),
        };
    }

    Task<string> Act(string target, Func<Line, string> act) => Settled(_ui.Invoke(() =>
    {
        var line = Resolve(target);
        if (line == null) return $"no '{target}' on the screen";
        var problem = act(line);
        return problem == null ? "" : $"{target}: {problem}";
    }));

    /// <summary>Lets the UI thread drain and the page come to rest (at most a few seconds), then shows it.</summary>
    async Task<string> Settled(Task<string> action)
    {
        var message = await action;
        string before = null;
        for (var until = DateTime.UtcNow.AddSeconds(3); DateTime.UtcNow < until;)
        {
            await Task.Delay(150);
            var now = await _ui.Invoke(() => Print(Describe()));
            if (now == before && _ui.Pending == 0) break;
            before = now;
        }
        var page = await Show();
        return message == "" ? page : message + "\n" + page;
    }

    internal Task Settle() => Settled(Task.FromResult(""));

    static string Do(Action action)
    {
        action();
        return null;
    }

    Line Resolve(string target)
    {
        if (int.TryParse(target, out var n))
            return n >= 1 && n <= _shown.Count ? _shown[n - 1] : null;
        var lines = Describe().Where(l => l.Target != null).ToList();
        return lines.FirstOrDefault(l => string.Equals(l.Text, target, StringComparison.OrdinalIgnoreCase))
            ?? lines.FirstOrDefault(l => l.Text.Contains(target, StringComparison.OrdinalIgnoreCase));
    }

    static int Find(IList<string> items, string choice)
    {
        var index = items.ToList().FindIndex(i => string.Equals(i, choice, StringComparison.OrdinalIgnoreCase));
        return index >= 0 ? index : items.ToList().FindIndex(i => i?.Contains(choice, StringComparison.OrdinalIgnoreCase) == true);
    }

    void Focus(VisualElement element)
    {
        if (_focused == element) return;
        if (_focused != null) ((IView)_focused).IsFocused = false;
        _focused = element;
        ((IView)element).IsFocused = true;
    }

    static readonly MethodInfo SendTapped = typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic)!;

    static void SendTaps(View view, IEnumerable<TapGestureRecognizer> taps)
    {
        foreach (var tap in taps.ToList())
            SendTapped.Invoke(tap, [view, null]);
    }

    string TapItem(Item item)
    {
        if (item.Taps.Any()) SendTaps(item.View, item.Taps);
        else if (item.List is ListView listView) listView.NotifyRowTapped(item.Index, item.View?.Parent as Cell);
        else if (item.List is SelectableItemsView { SelectionMode: SelectionMode.Single } single) single.SelectedItem = item.Value;
        else if (item.List is SelectableItemsView { SelectionMode: SelectionMode.Multiple } multiple) multiple.SelectedItems.Add(item.Value);
        else return "the item takes no tap";
        return null;
    }

    // ---- what the screen shows ----

    sealed record Line(string Kind, string Text, object Target, IEnumerable<TapGestureRecognizer> Taps = null);

    sealed record Item(View List, object Value, int Index, View View, IEnumerable<TapGestureRecognizer> Taps);

    /// <summary>A link of a web page: tapping it starts the web view's navigation to its address.</summary>
    sealed record Link(WebView Web, string Url);

    static object Popups() => System.Type.GetType("Mopups.Services.MopupService, Mopups")?.GetProperty("Instance")!.GetValue(null);

    static Page TopPopup() =>
        (Popups()?.GetType().GetProperty("PopupStack")!.GetValue(Popups()) as IEnumerable)?.Cast<Page>().LastOrDefault();

    Page VisiblePage()
    {
        if (TopPopup() is Page popup) return popup;
        var root = Window?.Page ?? Application.Current?.Windows.FirstOrDefault()?.Page;
        return Inner(root?.Navigation.ModalStack.LastOrDefault() ?? root);
    }

    /// <summary>An open drawer (flyout) takes the back key first and closes, as Android's drawer does.</summary>
    static FlyoutPage OpenFlyout(Page page) => page switch
    {
        NavigationPage navigation => OpenFlyout(navigation.CurrentPage),
        FlyoutPage { IsPresented: true } flyout => flyout,
        _ => null,
    };

    static Page Inner(Page page) => page switch
    {
        NavigationPage navigation => Inner(navigation.CurrentPage),
        FlyoutPage flyout => Inner(flyout.IsPresented ? flyout.Flyout : flyout.Detail),
        Shell shell => Inner(shell.CurrentPage),
        TabbedPage tabs => Inner(tabs.CurrentPage),
        _ => page,
    };

    List<Line> Describe()
    {
        var lines = new List<Line>();
        var page = VisiblePage();
        if (page == null) return [new("page", "(no page)", null)];
        lines.Add(new("page", $"{page.GetType().Name}{(string.IsNullOrEmpty(page.Title) ? "" : ": " + page.Title)}", null));
        foreach (var child in Children(page)) Walk(child, lines, false);
        return lines;
    }

    static string Print(List<Line> lines)
    {
        var text = new StringBuilder();
        for (int i = 0; i < lines.Count; i++)
            text.AppendLine($"{i + 1,3} {lines[i].Kind switch { "label" => "", "page" => "== ", var kind => $"[{kind}] " }}{lines[i].Text}");
        return text.ToString();
    }

    static IEnumerable<Element> Children(Element element) =>
        ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>().ToList();

    static IEnumerable<TapGestureRecognizer> Taps(Element element) =>
        (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>() ?? [];

    /// <summary>Adds the lines of an element; inside a tappable element plain labels are part of its line.</summary>
    void Walk(Element element, List<Line> lines, bool inTappable)
    {
        if (element is VisualElement { IsVisible: false }) return;
        var taps = Taps(element).ToList();
        switch (element)
        {
            case Label label:
                var spans = label.FormattedText?.Spans.Where(s => s.GestureRecognizers.OfType<TapGestureRecognizer>().Any()).ToList() ?? [];
                if (taps.Count > 0) lines.Add(new("tap", TextOf(label), label, taps));
                else if (!inTappable && TextOf(label) is { Length: > 0 } text) lines.Add(new("label", text, null));
                foreach (var span in spans)
                    lines.Add(new("tap", span.Text, label, span.GestureRecognizers.OfType<TapGestureRecognizer>()));
                return;
            case Button button:
                lines.Add(new("button", button.Text + (button.IsEnabled ? "" : " (disabled)"), button));
                return;
            case ImageButton imageButton:
                lines.Add(new("button", ImageName(imageButton.Source), imageButton));
                return;
            case Entry or Editor:
                var input = (InputView)element;
                lines.Add(new(element is Entry ? "entry" : "editor", $"{input.Placeholder}: \"{input.Text}\"", input));
                return;
            case Picker picker:
                lines.Add(new("picker", $"{picker.Title}: {(picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : "-")} (items: {string.Join(" | ", picker.Items)})", picker));
                return;
            case DatePicker date:
                lines.Add(new("date", $"{date.Date:yyyy-MM-dd}", date));
                return;
            case TimePicker time:
                lines.Add(new("time", $"{time.Time:hh\\:mm}", time));
                return;
            case Switch toggle:
                lines.Add(new("switch", toggle.IsToggled ? "on" : "off", toggle));
                return;
            case CheckBox box:
                lines.Add(new("check", box.IsChecked ? "x" : " ", box));
                return;
            case ActivityIndicator busy:
                if (busy.IsRunning) lines.Add(new("busy", "...", null));
                return;
            case WebView web:
                lines.Add(new("web", web.Source switch { UrlWebViewSource url => url.Url, HtmlWebViewSource html => $"html ({html.Html?.Length} chars)", _ => "" }, null));
                // Only anchors in an HTML source become tappable links; a page given by URL is
                // never fetched, so it shows no links, where a real WebView would load and render
                // it.
                foreach (System.Text.RegularExpressions.Match a in System.Text.RegularExpressions.Regex.Matches((web.Source as HtmlWebViewSource)?.Html ?? "", "<a [^>]*href=\"([^\"]*)\"[^>]*>(.*?)</a>"))
                    lines.Add(new("link", a.Groups[2].Value, new Link(web, a.Groups[1].Value)));
                return;
            case ItemsView or ListView:
                WalkItems((View)element, lines);
                return;
        }
        if (taps.Count > 0)
        {
            lines.Add(new("tap", TextsIn(element) is { Length: > 0 } text ? text : element is Image image ? ImageName(image.Source) : element.GetType().Name, element, taps));
            inTappable = true;
        }
        foreach (var child in Children(element)) Walk(child, lines, inTappable);
    }

    /// <summary>Items are not realised without a renderer: each is built from the list's template with the item as its BindingContext.</summary>
    void WalkItems(View list, List<Line> lines)
    {
        var (source, template) = list is ListView listView ? (listView.ItemsSource, listView.ItemTemplate) : (((ItemsView)list).ItemsSource, ((ItemsView)list).ItemTemplate);
        var items = source?.Cast<object>().ToList() ?? [];
        if (items.Count == 0 && (list as ItemsView)?.EmptyView is string empty) lines.Add(new("label", empty, null));
        for (int i = 0; i < items.Count; i++)
        {
            var chosen = template is DataTemplateSelector selector ? selector.SelectTemplate(items[i], list) : template;
            // Each Describe builds the item views again from the template, so a tap on an item
            // reaches a freshly built view bound to that item, not a view kept from an earlier
            // look at the screen.
            var content = chosen?.CreateContent();
            if (content is Element built)
            {
                built.Parent = list;
                ((BindableObject)built).BindingContext = items[i];
            }
            var view = content switch { ViewCell cell => cell.View, View v => v, _ => null };
            var text = content switch { TextCell cell => $"{cell.Text} {cell.Detail}".Trim(), ViewCell cell => TextsIn(cell.View), View v => TextsIn(v), _ => items[i]?.ToString() };
            lines.Add(new("item", text, new Item(list, items[i], i, view, view == null ? [] : Taps(view).ToList())));
            if (view != null)
                foreach (var child in Children(view)) Walk(child, lines, true);
        }
    }

    static string TextOf(Label label) =>
        label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text ?? "";

    static string TextsIn(Element element) => string.Join(" ", Labels(element).Select(TextOf).Where(t => t.Length > 0));

    static IEnumerable<Label> Labels(Element element) =>
        element is VisualElement { IsVisible: false } ? []
        : element is Label label ? [label]
        : Children(element).SelectMany(Labels);

    static string ImageName(ImageSource source) => source switch
    {
        FileImageSource file => file.File,
        UriImageSource uri => uri.Uri?.ToString(),
        null => "image",
        _ => source.GetType().Name,
    };
}
