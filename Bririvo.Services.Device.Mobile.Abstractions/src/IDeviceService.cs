/*
 * Device services: registering this device for push messages under PushAppName and deactivating
 * it, opening documents and URLs, and sharing a file from a byte task, with start, finish and
 * error callbacks.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Bririvo.Common;

namespace Bririvo.Services.Device.Mobile.Abstractions;

public interface IDeviceService
{
    /// <summary>
    /// Имя приложения для push уведомлений
    /// </summary>
    string PushAppName { get; }

    Task<MethodResult<bool>> CreateOrUpdatePushDeviceAsync();

    Task<MethodResult<bool>> DeactivatePushDeviceAsync();

    Task OpenDocumentAsync(string url);

    void RunSafeBrowser(Uri url);

    Task ShareFileAsync(string absFilePath, Task<byte[]> getData, Action onStarted, Action onFinished, Action<string> onError, bool refresh = false, CancellationToken cancellationToken = default, string shareTitle = null);
}
