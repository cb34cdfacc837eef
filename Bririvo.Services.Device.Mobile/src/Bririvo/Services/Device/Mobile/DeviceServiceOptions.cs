namespace Bririvo.Services.Device.Mobile;

public class DeviceServiceOptions
{
    /// <summary>
    /// Имя приложения для push уведомлений
    /// </summary>
    public string PushAppName { get; set; }

    /// <summary>
    /// Получение push токена
    /// </summary>
    public GetPushTokenAsyncDelegate GetPushTokenAsync { get; set; }

    /// <summary>
    /// Сообщение об ошибке открытия документа
    /// </summary>
    public string? DocumentErrorMessage { get; set; }

    /// <summary>
    /// May return null. CreateOrUpdatePushDeviceAsync treats null or blank as "no token".
    /// </summary>
    public delegate Task<string?> GetPushTokenAsyncDelegate();
}
