/*
 * Adapts the data service's push endpoints to the device-service provider contract by forwarding
 * each call unchanged and reducing the wrapped response to a plain boolean.
 */
using Bririvo.Services.Device.Mobile.Abstractions;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;

namespace Bririvo.Services.Device.Mobile.GALDEVAN;

public class DeviceServiceDataProvider : IDeviceServiceDataProvider
{
    private readonly IDataService _dataService;

    public DeviceServiceDataProvider(IDataService dataService)
    {
        _dataService = dataService;
    }

    public async Task<bool> CreateOrUpdatePushDeviceAsync(Guid deviceId, string deviceName, string os, string appName,
        string token)
    {
        // A null response or null Data both come back as false, the same as an explicit negative
        // result; ConfigureAwait(false) lets the continuation skip the caller's captured context.
        return (await _dataService.Push.CreateOrUpdatePushDeviceAsync(deviceId, deviceName, os, appName, token)
            .ConfigureAwait(false))?.Data ?? false;
    }

    public async Task<bool> DeactivatePushDeviceAsync(Guid deviceId)
    {
        return (await _dataService.Push.DeactivatePushDeviceAsync(deviceId)
            .ConfigureAwait(false))?.Data ?? false;
    }
}
