// Stands in for the MAUI Essentials platform services, which throw on plain net10.0: the phone's
// storage, preferences, device and app info, display, file system, launcher, browser, share,
// clipboard, dialer and web authenticator. What the phone would open or share is printed and kept.
using System.Reflection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Authentication;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;

namespace Bririvo.Host;

public static class Essentials
{
    /// <summary>What the app asked the launcher, browser, share sheet, dialer or clipboard for.</summary>
    public static List<string> Requests { get; } = new();

    public static void Record(string request)
    {
        lock (Requests) Requests.Add(request);
        Console.WriteLine("> " + request);
    }

    public static void Install(string dataDirectory)
    {
        Set(typeof(SecureStorage), "SetDefault", new SecureStorageStandIn());
        Set(typeof(Preferences), "SetDefault", new PreferencesStandIn());
        Set(typeof(FileSystem), "SetCurrent", new FileSystemStandIn(dataDirectory));
        Set(typeof(DeviceInfo), "SetCurrent", new DeviceInfoStandIn());
        Set(typeof(AppInfo), "SetCurrent", new AppInfoStandIn());
        Set(typeof(DeviceDisplay), "SetCurrent", new DeviceDisplayStandIn());
        Set(typeof(Launcher), "SetDefault", new LauncherStandIn());
        Set(typeof(Browser), "SetDefault", new BrowserStandIn());
        Set(typeof(Share), "SetDefault", new ShareStandIn());
        Set(typeof(Clipboard), "SetDefault", new ClipboardStandIn());
        Set(typeof(PhoneDialer), "SetDefault", new PhoneDialerStandIn());
        Set(typeof(WebAuthenticator), "SetDefault", new WebAuthenticatorStandIn());
    }

    private static void Set(Type type, string method, object implementation)
        => type.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)!.Invoke(null, new[] { implementation });

    /// <summary>
    /// Values live only in this process's memory, unencrypted, and are lost when it exits, unlike
    /// MAUI's SecureStorage, which keeps them in the platform's secure store across runs.
    /// </summary>
    private class SecureStorageStandIn : ISecureStorage
    {
        private readonly Dictionary<string, string> _values = new();
        public Task<string?> GetAsync(string key) { lock (_values) return Task.FromResult(_values.TryGetValue(key, out var v) ? v : null); }
        public Task SetAsync(string key, string value) { lock (_values) _values[key] = value; return Task.CompletedTask; }
        public bool Remove(string key) { lock (_values) return _values.Remove(key); }
        public void RemoveAll() { lock (_values) _values.Clear(); }
    }

    /// <summary>
    /// Preferences are also kept only in memory for the life of the process, whereas MAUI persists
    /// them on the device.
    /// </summary>
    private class PreferencesStandIn : IPreferences
    {
        private readonly Dictionary<string, object?> _values = new();
        private static string Key(string key, string? sharedName) => sharedName + "/" + key;
        public bool ContainsKey(string key, string? sharedName = null) { lock (_values) return _values.ContainsKey(Key(key, sharedName)); }
        public void Remove(string key, string? sharedName = null) { lock (_values) _values.Remove(Key(key, sharedName)); }
        public void Clear(string? sharedName = null) { lock (_values) foreach (var k in _values.Keys.Where(k => k.StartsWith(sharedName + "/")).ToList()) _values.Remove(k); }
        public void Set<T>(string key, T value, string? sharedName = null) { lock (_values) _values[Key(key, sharedName)] = value; }
        public T Get<T>(string key, T defaultValue, string? sharedName = null)
        {
            lock (_values) return _values.TryGetValue(Key(key, sharedName), out var v) && v is T t ? t : defaultValue;
        }
    }

    private class FileSystemStandIn(string dataDirectory) : IFileSystem
    {
        public string AppDataDirectory { get; } = Directory.CreateDirectory(Path.Combine(dataDirectory, "data")).FullName;
        public string CacheDirectory { get; } = Directory.CreateDirectory(Path.Combine(dataDirectory, "cache")).FullName;
        public Task<Stream> OpenAppPackageFileAsync(string filename) => Task.FromResult<Stream>(File.OpenRead(Path.Combine(AppContext.BaseDirectory, filename)));
        public Task<bool> AppPackageFileExistsAsync(string filename) => Task.FromResult(File.Exists(Path.Combine(AppContext.BaseDirectory, filename)));
    }

    private class DeviceInfoStandIn : IDeviceInfo
    {
        public string Model => "Host";
        public string Manufacturer => "Host";
        public string Name => Environment.MachineName;
        public string VersionString => Environment.OSVersion.VersionString;
        public Version Version => Environment.OSVersion.Version;
        /// <summary>
        /// Reports Android and a phone whatever the host runs on, whereas MAUI reports the actual
        /// device.
        /// </summary>
        public DevicePlatform Platform => DevicePlatform.Android;
        public DeviceIdiom Idiom => DeviceIdiom.Phone;
        public DeviceType DeviceType => DeviceType.Virtual;
    }

    private class AppInfoStandIn : IAppInfo
    {
        private static readonly Version AppVersion = Assembly.GetEntryAssembly()?.GetName().Version ?? new Version(1, 0);
        public string PackageName => "ru.galdevan.host";
        public string Name => "GALDEVAN";
        public string VersionString => AppVersion.ToString(3);
        public Version Version => AppVersion;
        public string BuildString => AppVersion.Revision.ToString();
        public void ShowSettingsUI() => Record("settings");
        public AppTheme RequestedTheme => AppTheme.Light;
        public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
        public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
    }

    private class DeviceDisplayStandIn : IDeviceDisplay
    {
        /// <summary>
        /// KeepScreenOn is only stored, the display info is fixed, and MainDisplayInfoChanged is
        /// never raised, unlike MAUI on a device.
        /// </summary>
        public bool KeepScreenOn { get; set; }
        public DisplayInfo MainDisplayInfo => new(1080, 2340, 2.75, DisplayOrientation.Portrait, DisplayRotation.Rotation0, 60);
        public event EventHandler<DisplayInfoChangedEventArgs>? MainDisplayInfoChanged { add { } remove { } }
    }

    private class LauncherStandIn : ILauncher
    {
        /// <summary>
        /// Every URI counts as openable and every open as done, though nothing is launched, whereas
        /// MAUI checks for an app that can handle it.
        /// </summary>
        public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);
        public Task<bool> OpenAsync(Uri uri) { Record("open " + uri); return Task.FromResult(true); }
        public Task<bool> OpenAsync(OpenFileRequest request) { Record("open file " + request.File?.FullPath); return Task.FromResult(true); }
        public Task<bool> TryOpenAsync(Uri uri) => OpenAsync(uri);
    }

    private class BrowserStandIn : IBrowser
    {
        public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options) { Record("browse " + uri); return Task.FromResult(true); }
    }

    private class ShareStandIn : IShare
    {
        public Task RequestAsync(ShareTextRequest request) { Record("share " + (request.Text ?? request.Uri)); return Task.CompletedTask; }
        public Task RequestAsync(ShareFileRequest request) { Record("share file " + request.File?.FullPath); return Task.CompletedTask; }
        public Task RequestAsync(ShareMultipleFilesRequest request) { Record("share files " + string.Join(", ", request.Files?.Select(f => f.FullPath) ?? [])); return Task.CompletedTask; }
    }

    private class ClipboardStandIn : IClipboard
    {
        /// <summary>
        /// Text stays in this process rather than on the system clipboard, and
        /// ClipboardContentChanged is never raised, unlike MAUI.
        /// </summary>
        private string? _text;
        public bool HasText => _text != null;
        public Task SetTextAsync(string? text) { _text = text; Record("copy " + text); return Task.CompletedTask; }
        public Task<string?> GetTextAsync() => Task.FromResult(_text);
        public event EventHandler<EventArgs>? ClipboardContentChanged { add { } remove { } }
    }

    private class PhoneDialerStandIn : IPhoneDialer
    {
        public bool IsSupported => true;
        public void Open(string number) => Record("dial " + number);
    }

    /// <summary>
    /// No sign-in service is reached from here: the page it would open is printed and the sign-in
    /// is cancelled, as when the user closes it.
    /// </summary>
    private class WebAuthenticatorStandIn : IWebAuthenticator
    {
        public Task<WebAuthenticatorResult> AuthenticateAsync(WebAuthenticatorOptions options)
        {
            Record("sign in at " + options.Url);
            throw new TaskCanceledException();
        }

        /// <summary>
        /// The token is ignored here, since the sign-in is cancelled anyway.
        /// </summary>
        public Task<WebAuthenticatorResult> AuthenticateAsync(WebAuthenticatorOptions options, CancellationToken token) => AuthenticateAsync(options);
    }
}
