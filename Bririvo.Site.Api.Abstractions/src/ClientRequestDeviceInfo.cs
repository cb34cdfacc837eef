namespace Bririvo.Site.Api.Abstractions;

/// <summary>
/// Device details sent by the client; Idiom and Platform are carried as strings rather than as the
/// referenced types.
/// </summary>
public class ClientRequestDeviceInfo
{
    /// <summary>
    /// Модель устройства
    /// </summary>
    public string Model { get; set; }
    /// <summary>
    /// Производитель устройства
    /// </summary>
    public string Manufacturer { get; set; }
    /// <summary>
    /// Название устройства
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// Версия операционной системы устройства
    /// </summary>
    public string OsVersion { get; set; }
    /// <summary>
    /// Формат устройства (как устройство воспринимается пользователем)
    /// </summary>
    /// <see cref="DeviceIdiom"/>
    public string Idiom { get; set; }
    /// <summary>
    /// Тип устройства
    /// </summary>
    /// <see cref="DevicePlatform"/>
    public string Platform { get; set; }
}
