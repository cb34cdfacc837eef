/*
 * Wraps Android and MAUI device features behind one service: a persistent device identifier, file
 * sharing, document and browser launching, push-device registration, contact insertion, font-scale
 * queries and screen brightness. The device id is kept in secure storage and created on first
 * need. Push registration reads it through GetDeviceIdAsync, while deactivation reads the stored
 * value directly, so deactivation does nothing until an id exists. Options supply the push app
 * name, the push-token delegate and the optional document error text. One field remembers the
 * brightness before the first maximize, so SetMaxScreenBrightness and RestoreScreenBrightness are
 * meant to be called in pairs.
 */
using System.Linq;
using AndroidX.Browser.CustomTabs;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;
using Bririvo.Common;
using Bririvo.Common.Mobile.Messages;
using Bririvo.Common.Services;
using Bririvo.Services.Device.Mobile.Abstractions;

namespace Bririvo.Services.Device.Mobile;

public class DeviceService : IDeviceService
{
    private const string SECURE_STORAGE_DEVICE_ID = nameof(DeviceService) + ".DeviceId";

    private readonly DeviceServiceOptions _options;
    private readonly IDeviceServiceDataProvider _pushProvider;
    private readonly ILogger<DeviceService> _logger;
    /// <summary>
    /// The brightness saved by the first SetMaxScreenBrightness call; null when no restore is
    /// pending.
    /// </summary>
    private float? _prevScreenBrightness;

    public DeviceService(IOptions<DeviceServiceOptions> options, IDeviceServiceDataProvider pushProvider, ILogger<DeviceService> logger)
    {
        _options = options.Value;
        _pushProvider = pushProvider;
        _logger = logger;
    }

    public async Task<Guid> GetDeviceIdAsync()
    {
        var value = await SecureStorage.Default
            .GetAsync(SECURE_STORAGE_DEVICE_ID)
            .ConfigureAwait(false);

        // A missing or unparsable value is replaced by a fresh GUID that is written back, so later
        // calls return that same id.
        if (string.IsNullOrWhiteSpace(value) || !Guid.TryParse(value, out var deviceId))
        {
            deviceId = Guid.NewGuid();
            await SecureStorage.Default
                .SetAsync(SECURE_STORAGE_DEVICE_ID, deviceId.ToString())
                .ConfigureAwait(false);
        }

        return deviceId;
    }

    public async Task ShareFileAsync(string absFilePath, Task<byte[]> getData, Action onStarted, Action onFinished, Action<string> onError, bool refresh, CancellationToken cancellationToken = default, string shareTitle = null)
    {
        // An existing file is reused unless refresh is set; on this path no callbacks fire and
        // sharing errors are not caught here.
        if (!refresh && File.Exists(absFilePath))
        {
            await ShareFileAsync(absFilePath, shareTitle).ConfigureAwait(false);
        }
        else
        {
            onStarted?.Invoke();
            try
            {
                // The caller supplies the data task already created; a null or empty result skips
                // both writing and sharing, yet onFinished still runs.
                var data = await getData;
                if (data != null && data.Any())
                {
                    await File.WriteAllBytesAsync(absFilePath, data, cancellationToken).ConfigureAwait(false);
                    await ShareFileAsync(absFilePath, shareTitle).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                // Attaches the path to the exception so the logged error shows which file failed.
                ex.Data.Add(nameof(absFilePath), absFilePath);
                _logger.LogError(ex, nameof(ShareFileAsync));
                onError("При загрузке файла возникла ошибка. " + ex.Message);
            }
            finally
            {
                onFinished?.Invoke();
            }
        }
    }

    private async Task ShareFileAsync(string filePath, string shareTitle = null)
    {
        var share = Share.Default;
        await share.RequestAsync(new ShareFileRequest
        {
            Title = shareTitle,
            File = new ShareFile(filePath)
        }).ConfigureAwait(false);
    }


    public async Task OpenDocumentAsync(string url)
    {
        try
        {
            // An invalid url makes the Uri constructor throw, which lands in the same catch as a
            // launch failure.
            await Launcher.OpenAsync(new Uri(url)).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            ex.Data.Add(nameof(url), url);
            _logger.LogError(ex, nameof(OpenDocumentAsync));

            // Without a configured message the failure is only logged, with no warning shown to
            // the user.
            if (!string.IsNullOrEmpty(_options.DocumentErrorMessage))
            {
                WeakReferenceMessenger.Default.Send(new WarningMessage(new WarningMessageData(_options.DocumentErrorMessage)
                {
                    Title = "Ошибка",
                }));
            }
        }
    }

    public void RunSafeBrowser(Uri url)
    {
        try
        {
            // First tries a Custom Tab pinned to Chrome; any exception, for example when that app
            // is missing, retries without setting a package so the system picks a browser.
            OpenSafeBrowser(url, "com.android.chrome");
        }
        catch
        {
            OpenSafeBrowser(url, null);
        }
    }

    public async Task<MethodResult<bool>> CreateOrUpdatePushDeviceAsync()
    {
        // Data starts true, so a missing token or a failed token fetch yields success without any
        // registration call.
        var result = new MethodResult<bool>
        {
            Data = true
        };

        var deviceId = await GetDeviceIdAsync()
            .ConfigureAwait(false);

        string? token = null;
        try
        {
            token = await _options.GetPushTokenAsync()
                .ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            // A token failure is only logged; token stays null and registration is skipped.
            _logger.LogError(ex, nameof(CreateOrUpdatePushDeviceAsync));
        }

        if (!string.IsNullOrWhiteSpace(token))
        {
            result.Data = await _pushProvider
                .CreateOrUpdatePushDeviceAsync(deviceId, DeviceInfo.Current.Name, DeviceInfo.Current.Platform.ToString(), PushAppName, token)
                .ConfigureAwait(false);
        }

        return result;
    }

    public async Task<MethodResult<bool>> DeactivatePushDeviceAsync()
    {
        var result = new MethodResult<bool>
        {
            Data = true
        };

        // Reads the stored id without creating one, so a device that never got an id reports
        // success without contacting the provider.
        string? value = await Microsoft.Maui.Storage.SecureStorage.GetAsync(SECURE_STORAGE_DEVICE_ID)
            .ConfigureAwait(false);

        if (!string.IsNullOrWhiteSpace(value) && Guid.TryParse(value, out var deviceId))
        {
            result.Data = await _pushProvider
                .DeactivatePushDeviceAsync(deviceId)
                .ConfigureAwait(false);
        }

        return result;
    }

    public string PushAppName => _options.PushAppName;

    public MethodResult<bool> SaveContact(
        string lastName,
        string firstName,
        string middleName,
        IEnumerable<PhoneNumber> phones,
        string companyName,
        string jobTitle,
        byte[] imageBytes)
    {
        var result = new MethodResult<bool>();
        try
        {
            var intent = new Android.Content.Intent(Android.Content.Intent.ActionInsert);
            intent.SetType("vnd.android.cursor.dir/contact");
            // Empty parts leave spaces, and Trim removes them only at the ends: "Smith", "Anna",
            // "" gives "Smith Anna ", trimmed to "Smith Anna".
            intent.PutExtra("name", $"{lastName} {firstName} {middleName}".Trim());

            // Each number goes in as its own phone data row, since the "phone" extra holds only one
            // value.
            var contentList = new List<Android.Content.ContentValues>();
            foreach (var phone in phones)
            {
                var phoneContent = new Android.Content.ContentValues();
                phoneContent.Put("mimetype", Android.Provider.ContactsContract.CommonDataKinds.Phone.ContentItemType);
                phoneContent.Put("data1", phone.Raw);
                contentList.Add(phoneContent);
            }

            if (companyName != null)
            {
                intent.PutExtra("company", companyName);
            }

            if (jobTitle != null)
            {
                intent.PutExtra("job_title", jobTitle);
            }

            // The photo travels as its own data row with the bytes in data15, next to the phone
            // rows.
            if (imageBytes != null && imageBytes.Length > 0)
            {
                Android.Content.ContentValues content = new Android.Content.ContentValues();
                content.Put("mimetype", Android.Provider.ContactsContract.CommonDataKinds.Photo.ContentItemType);
                content.Put("data15", imageBytes);
                contentList.Add(content);
            }

            // The "data" extra is added only when there is at least one phone or photo row.
            if (contentList.Count > 0)
            {
                intent.PutParcelableArrayListExtra("data", contentList.Select(o => (Android.OS.IParcelable)o).ToList());
            }

            // Data becomes true once the insert screen is started, which does not show whether the
            // contact was saved; on any exception Data stays false and the exception message
            // becomes the user error.
            Platform.CurrentActivity.StartActivity(intent);

            result.Data = true;
        }
        catch (Exception ex)
        {
            result.Exceptions.Add(ex);
            result.UserErrorMessage = ex.Message;
        }

        return result;
    }

    public double GetSystemFontScaleFactor()
    {
        // Android's font scale is 1 at the default size, so 1.3 means text is shown 30% larger.
        return Convert.ToDouble(Android.Content.Res.Resources.System.Configuration.FontScale);
    }

    public bool IsLargeSystemFont()
    {
        return Android.Content.Res.Resources.System.Configuration.FontScale > 1;
    }

    public void SetMaxScreenBrightness()
    {
        var brightness = SetScreenBrightness(1);
        
        // Only the first call records the previous value: if the first call returns 0.4, a second
        // call returns 1 but the saved 0.4 is kept.
        _prevScreenBrightness ??= brightness;
    }
    
    public void RestoreScreenBrightness()
    {
        // Zero is what SetScreenBrightness returns on failure, so it is treated as nothing to
        // restore.
        if (_prevScreenBrightness == null || _prevScreenBrightness == 0)
        {
            return;
        }
        
        SetScreenBrightness(_prevScreenBrightness.Value);

        // Clearing lets the next SetMaxScreenBrightness capture a new original value.
        _prevScreenBrightness = null;
    }
    
    public float SetScreenBrightness(float brightness)
    {
        try
        {
            var window = Platform.CurrentActivity.Window;
            // Copying the current attributes into a new object keeps every other window setting,
            // and assigning it back applies the change.
            var lp = new Android.Views.WindowManagerLayoutParams();
            // Read before the assignment so the caller gets the value being replaced; any failure
            // returns 0 instead.
            var prevBrightness = window.Attributes.ScreenBrightness;
            lp.CopyFrom(window.Attributes);
            lp.ScreenBrightness = brightness;
            window.Attributes = lp;
            return prevBrightness;
        }
        catch
        {
            return 0;
        }
    }
    
    private void OpenSafeBrowser(Uri url, string package)
    {
        var builder = new CustomTabsIntent.Builder();
        builder.SetShowTitle(false);
        var customTabsIntent = builder.Build();

        // A non-null package pins the intent to Chrome; null leaves the choice of browser to the
        // system.
        if (package != null)
        {
            customTabsIntent.Intent.SetPackage("com.android.chrome");
        }
        var context = Platform.CurrentActivity;
        customTabsIntent.LaunchUrl(context, Android.Net.Uri.Parse(url.ToString()));
    }
}
