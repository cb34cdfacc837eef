// Stands in for the phone that hosts the app: it installs the Essentials stand-ins, a dispatcher
// and a main thread, starts the app as the platform would (MauiProgram, the window and its life
// cycle), drives the Shell with steps and prints the current page as text.
using System.Globalization;
using System.Reflection;
using HarmonyLib;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Hosting;
using Plugin.Firebase.CloudMessaging;

namespace Bririvo.Host;

public class AppHost
{
    private readonly MauiApp _mauiApp;

    public AppHost(Func<MauiApp> createMauiApp, string? dataDirectory = null)
    {
        _ = HttpRequests.InFlight;
        // The phone speaks Russian, as the app's texts and dates do.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("ru-RU");
        Essentials.Install(dataDirectory ?? Path.Combine(Path.GetTempPath(), "galdevan-host"));
        DispatcherProvider.SetCurrent(new HostDispatcher());
        var harmony = new Harmony("Bririvo.Host");
        harmony.Patch(typeof(MainThread).GetProperty("PlatformIsMainThread", BindingFlags.Static | BindingFlags.NonPublic)!.GetMethod,
            prefix: new HarmonyMethod(typeof(AppHost).GetMethod(nameof(IsMainThread), BindingFlags.Static | BindingFlags.NonPublic)));
        // No screen answers an alert or a sheet or ends a scroll here: the host does, as a user would.
        foreach (var method in typeof(Page).GetMethods().Where(m => m.Name.StartsWith("DisplayAlert")))
            harmony.Patch(method, prefix: new HarmonyMethod(typeof(AppHost).GetMethod(method.ReturnType == typeof(Task) ? nameof(Alert) : nameof(Confirm), BindingFlags.Static | BindingFlags.NonPublic)));
        foreach (var method in typeof(Page).GetMethods().Where(m => m.Name.StartsWith("DisplayActionSheet")))
            harmony.Patch(method, prefix: new HarmonyMethod(typeof(AppHost).GetMethod(nameof(Sheet), BindingFlags.Static | BindingFlags.NonPublic)));
        foreach (var method in typeof(ScrollView).GetMethods().Where(m => m.Name == nameof(ScrollView.ScrollToAsync)))
            harmony.Patch(method, prefix: new HarmonyMethod(typeof(AppHost).GetMethod(nameof(Scrolled), BindingFlags.Static | BindingFlags.NonPublic)));

        _mauiApp = createMauiApp();
        var context = new MauiContext(_mauiApp.Services);
        var application = (Application)_mauiApp.Services.GetService(typeof(IApplication))!;
        application.Handler = new HostHandler(context);
        Window = (Window)((IApplication)application).CreateWindow(null);
        Window.Handler = new HostHandler(context);
        ((IWindow)Window).Created();
        ((IWindow)Window).Activated();
    }

    public Window Window { get; }

    public Shell Shell => (Shell)Window.Page!;

    /// <summary>The page on top: a modal page, a pushed page or the shell's current content.</summary>
    public Page? CurrentPage
    {
        get
        {
            var navigation = Shell.Navigation;
            if (navigation.ModalStack.Count > 0)
                return navigation.ModalStack[^1];
            if (Shell.CurrentPage != null)
                return Shell.CurrentPage;
            var content = Shell.CurrentItem?.CurrentItem?.CurrentItem;
            return content == null ? null : ((IShellContentController)content).GetOrCreateContent();
        }
    }

    private static bool IsMainThread(ref bool __result)
    {
        __result = true;
        return false;
    }

    private static bool Alert(string title, string message, ref Task __result)
    {
        Essentials.Record($"alert {title}: {message}");
        __result = Task.CompletedTask;
        return false;
    }

    /// <summary>An alert that asks: the host accepts it.</summary>
    private static bool Confirm(string title, string message, ref Task<bool> __result)
    {
        Essentials.Record($"confirm {title}: {message}");
        __result = Task.FromResult(true);
        return false;
    }

    /// <summary>The action sheet on show: its buttons and the choice that the next tap makes.</summary>
    private static (string[] Buttons, TaskCompletionSource<string> Choice)? _sheet;

    private static bool Sheet(string title, string cancel, string destruction, string[] buttons, ref Task<string> __result)
    {
        string[] shown = [.. buttons.Prepend(destruction).Append(cancel).OfType<string>()];
        Essentials.Record($"sheet {title}: " + string.Join(" ", shown.Select(b => $"[{b}]")));
        _sheet = (shown, new TaskCompletionSource<string>());
        __result = _sheet.Value.Choice.Task;
        return false;
    }

    private static bool Scrolled(ref Task __result)
    {
        __result = Task.CompletedTask;
        return false;
    }

    /// <summary>Closes the window and stops the app's pages from hearing the messages of a later app.</summary>
    public void Stop()
    {
        ((IWindow)Window).Destroying();
        _sheet = null;
        CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Reset();
    }

    /// <summary>Runs one step: a route, tap:TEXT (a button of the sheet on show, if any), set:NAME=VALUE, scan:TEXT or push:KEY=VALUE.</summary>
    public async Task RunAsync(string step)
    {
        var (verb, argument) = step.IndexOf(':') is var i and > 0 && !step.StartsWith("/") ? (step[..i], step[(i + 1)..]) : ("", step);
        switch (verb)
        {
            case "tap" when _sheet is var (buttons, choice):
                var chosen = buttons.FirstOrDefault(b => b.Contains(argument, StringComparison.OrdinalIgnoreCase))
                    ?? throw new InvalidOperationException($"The sheet has no \"{argument}\"");
                _sheet = null;
                choice.SetResult(chosen);
                break;
            case "tap":
                PageDriver.Tap(CurrentPage!, argument);
                break;
            case "set":
                var parts = argument.Split('=', 2);
                PageDriver.Set(CurrentPage!, parts[0], parts[1]);
                break;
            case "scan":
                PageDriver.Scan(CurrentPage!, argument);
                break;
            case "push":
                var pair = argument.Split('=', 2);
                var notification = new FCMNotification(new Dictionary<string, string> { [pair[0]] = pair[1] });
                CrossFirebaseCloudMessaging.Current.OnNotificationReceived(notification);
                CrossFirebaseCloudMessaging.Current.OnNotificationTapped(notification);
                break;
            default:
                await Shell.GoToAsync(step);
                break;
        }
        await SettleAsync();
    }

    /// <summary>
    /// Waits until the page has loaded: no request to the site is under way, the page is not
    /// loading and its text stays the same for three looks in a row.
    /// </summary>
    public async Task SettleAsync(int timeoutMilliseconds = 15000)
    {
        string? last = null;
        var same = 0;
        var started = Environment.TickCount64;
        while (same < 3 && Environment.TickCount64 - started < timeoutMilliseconds)
        {
            await Task.Delay(150);
            var page = CurrentPage;
            var loading = page?.GetType().GetProperty("VisualState")?.GetValue(page)?.ToString() == "Loading";
            var text = Print();
            same = !loading && HttpRequests.InFlight == 0 && text == last ? same + 1 : 0;
            last = text;
        }
    }

    public string Print() => CurrentPage == null ? "(no page)" : PageDriver.Print(CurrentPage);

    private class HostHandler(IMauiContext context) : IElementHandler
    {
        public object? PlatformView => null;
        public IElement? VirtualView { get; private set; }
        public IMauiContext? MauiContext { get; private set; } = context;
        public void SetMauiContext(IMauiContext mauiContext) => MauiContext = mauiContext;
        public void SetVirtualView(IElement view) => VirtualView = view;
        public void UpdateValue(string property) { }
        public void Invoke(string command, object? args = null) { }
        public void DisconnectHandler() { }
    }

    private class HostDispatcher : IDispatcher, IDispatcherProvider
    {
        public bool IsDispatchRequired => false;
        public bool Dispatch(Action action) { action(); return true; }
        public bool DispatchDelayed(TimeSpan delay, Action action) { Task.Delay(delay).ContinueWith(_ => action()); return true; }
        public IDispatcherTimer CreateTimer() => new HostTimer();
        public IDispatcher? GetForCurrentThread() => this;
    }

    private class HostTimer : IDispatcherTimer
    {
        private Timer? _timer;
        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => _timer != null;
        public event EventHandler? Tick;
        public void Start() => _timer ??= new Timer(_ => { if (!IsRepeating) Stop(); Tick?.Invoke(this, EventArgs.Empty); }, null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
        public void Stop() { _timer?.Dispose(); _timer = null; }
    }
}
