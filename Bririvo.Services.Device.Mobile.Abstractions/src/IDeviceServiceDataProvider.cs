using System;
using System.Threading.Tasks;

namespace Bririvo.Services.Device.Mobile.Abstractions;

/// <summary>
/// The server side of the push device registration.
/// </summary>
public interface IDeviceServiceDataProvider
{
    Task<bool> CreateOrUpdatePushDeviceAsync(Guid deviceId, string deviceName, string os, string appName, string token);

    Task<bool> DeactivatePushDeviceAsync(Guid deviceId);
}
