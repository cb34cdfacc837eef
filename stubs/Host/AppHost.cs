// Stands in for the phone that hosts the app: it installs the Essentials stand-ins, a dispatcher
// and a main thread, starts the app as the platform would (MauiProgram, the window and its life
// cycle), drives the Shell with steps and prints the current page as text.
using System.Collections.Concurrent;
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

    /// <summary>The phone's main thread: the app starts, each step runs and each page prints on it.</summary>
    private readonly HostDispatcher _main;

    public AppHost(Func<MauiApp> createMauiApp, string? dataDirectory = null)
    {
        _ = HttpRequests.InFlight;
        // The phone speaks Russian, as the app's texts and dates do.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("ru-RU");
        Essentials.Install(dataDirectory ?? Path.Combine(Path.GetTempPath(), "galdevan-host"));
        _main = new HostDispatcher();
        DispatcherProvider.SetCurrent(_main);
        typeof(MainThread).GetMethod("SetCustomImplementation", BindingFlags.Static | BindingFlags.NonPublic)!.Invoke(null,
            [(Func<bool>)(() => !_main.IsDispatchRequired), (Action<Action>)(action => _main.Dispatch(action))]);
        var harmony = new Harmony("Bririvo.Host");
        // No screen answers an alert or a sheet or ends a scroll here: the host does, as a user would.
        foreach (var method in typeof(Page).GetMethods().Where(m => m.Name.StartsWith("DisplayAlert")))
            harmony.Patch(method, prefix: new HarmonyMethod(typeof(AppHost).GetMethod(method.ReturnType == typeof(Task) ? nameof(Alert) : nameof(Confirm), BindingFlags.Static | BindingFlags.NonPublic)));
        foreach (var method in typeof(Page).GetMethods().Where(m => m.Name.StartsWith("DisplayActionSheet")))
            harmony.Patch(method, prefix: new HarmonyMethod(typeof(AppHost).GetMethod(nameof(Sheet), BindingFlags.Static | BindingFlags.NonPublic)));
        foreach (var method in typeof(ScrollView).GetMethods().Where(m => m.Name == nameof(ScrollView.ScrollToAsync)))
            harmony.Patch(method, prefix: new HarmonyMethod(typeof(AppHost).GetMethod(nameof(Scrolled), BindingFlags.Static | BindingFlags.NonPublic)));

        (_mauiApp, Window) = OnMain(() =>
        {
            var mauiApp = createMauiApp();
            var context = new MauiContext(mauiApp.Services);
            var application = (Application)mauiApp.Services.GetService(typeof(IApplication))!;
            application.Handler = new HostHandler(context);
            var window = (Window)((IApplication)application).CreateWindow(null);
            window.Handler = new HostHandler(context);
            ((IWindow)window).Created();
            ((IWindow)window).Activated();
            return (mauiApp, window);
        });
    }

    public Window Window { get; }

    public Shell Shell => (Shell)Window.Page!;

    /// <summary>The page on top: a modal page, a pushed page or the shell's current content.</summary>
    public Page? CurrentPage => OnMain(() =>
    {
        var navigation = Shell.Navigation;
        if (navigation.ModalStack.Count > 0)
            return navigation.ModalStack[^1];
        if (Shell.CurrentPage != null)
            return Shell.CurrentPage;
        var content = Shell.CurrentItem?.CurrentItem?.CurrentItem;
        return content == null ? null : ((IShellContentController)content).GetOrCreateContent();
    });

    /// <summary>Runs read on the main thread (at once if this is it) and waits for what it returns.</summary>
    private T OnMain<T>(Func<T> read)
    {
        if (!_main.IsDispatchRequired)
            return read();
        var result = default(T)!;
        _main.RunAsync(() => { result = read(); return Task.CompletedTask; }).GetAwaiter().GetResult();
        return result;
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
        _sheet = (shown, new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously));
        __result = _sheet.Value.Choice.Task;
        return false;
    }

    private static bool Scrolled(ref Task __result)
    {
        __result = Task.CompletedTask;
        return false;
    }

    /// <summary>Closes the window and stops the app's pages from hearing the messages of a later app.</summary>
    public void Stop() => OnMain(() =>
    {
        ((IWindow)Window).Destroying();
        _sheet = null;
        CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Reset();
        return true;
    });

    /// <summary>Runs one step on the main thread: a route, tap:TEXT (a button of the sheet on show, if any), set:NAME=VALUE, scan:TEXT or push:KEY=VALUE.</summary>
    public async Task RunAsync(string step)
    {
        await _main.RunAsync(() => StepAsync(step));
        await SettleAsync();
    }

    private async Task StepAsync(string step)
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
    }

    /// <summary>
    /// Waits until the page has loaded: no request to the site is under way, the page is not
    /// loading and its text stays the same for three looks in a row. It waits off the main thread
    /// and looks on it.
    /// </summary>
    public async Task SettleAsync(int timeoutMilliseconds = 15000)
    {
        string? last = null;
        var same = 0;
        var started = Environment.TickCount64;
        while (same < 3 && Environment.TickCount64 - started < timeoutMilliseconds)
        {
            await Task.Delay(150);
            var (loading, text) = OnMain(() => (CurrentPage?.GetType().GetProperty("VisualState")?.GetValue(CurrentPage)?.ToString() == "Loading", Print()));
            same = !loading && HttpRequests.InFlight == 0 && text == last ? same + 1 : 0;
            last = text;
        }
    }

    public string Print() => OnMain(() => CurrentPage == null ? "(no page)" : PageDriver.Print(CurrentPage));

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

    /// <summary>
    /// The main thread and its queue, worked through one action at a time; as the thread's
    /// synchronization context it takes the continuations of the awaits begun on it.
    /// </summary>
    private class HostDispatcher : SynchronizationContext, IDispatcher, IDispatcherProvider
    {
        private readonly BlockingCollection<Action> _queue = new();
        private readonly Thread _thread;

        public HostDispatcher()
        {
            _thread = new Thread(() =>
            {
                SetSynchronizationContext(this);
                foreach (var action in _queue.GetConsumingEnumerable())
                    action();
            }) { IsBackground = true, Name = "Main" };
            _thread.Start();
        }

        public bool IsDispatchRequired => Thread.CurrentThread != _thread;
        public bool Dispatch(Action action) { _queue.Add(action); return true; }
        public bool DispatchDelayed(TimeSpan delay, Action action) { Task.Delay(delay).ContinueWith(_ => Dispatch(action)); return true; }
        public IDispatcherTimer CreateTimer() => new HostTimer(this);
        public IDispatcher? GetForCurrentThread() => this;
        public override void Post(SendOrPostCallback callback, object? state) => Dispatch(() => callback(state));

        /// <summary>Runs work on the main thread; the task it returns ends off it.</summary>
        public Task RunAsync(Func<Task> work)
        {
            var done = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
            Dispatch(async () =>
            {
                try
                {
                    await work();
                    done.SetResult();
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            return done.Task;
        }
    }

    private class HostTimer(IDispatcher dispatcher) : IDispatcherTimer
    {
        private Timer? _timer;
        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => _timer != null;
        public event EventHandler? Tick;
        public void Start() => _timer ??= new Timer(_ => dispatcher.Dispatch(() => { if (!IsRunning) return; if (!IsRepeating) Stop(); Tick?.Invoke(this, EventArgs.Empty); }), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
        public void Stop() { _timer?.Dispose(); _timer = null; }
    }
}
