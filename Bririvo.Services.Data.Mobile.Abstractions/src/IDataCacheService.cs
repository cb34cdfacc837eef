using System;
using System.Threading.Tasks;

namespace Bririvo.Services.Data.Mobile.Abstractions;

public interface IDataCacheService
{
    delegate byte[] GetNewDataDelegate(byte[] data);

    /// <summary>
    /// isMemory keeps the data in memory only (cleared on sign-out), otherwise in the database.
    /// </summary>
    Task<byte[]> GetDataAsync(string cacheKey, bool isMemory, TimeSpan cacheDuration, Func<Task<byte[]>> downloadData, bool refresh = false);

    Task<bool> GetIsDataAvailableAsync(string cacheKey, TimeSpan cacheDuration);

    Task DeleteDataAsync(string cacheKey);

    Task DeleteSecureDataAsync();

    Task TryUpdateDataAsync(string cacheKey, GetNewDataDelegate getNewData, TimeSpan cacheDuration);
}
