namespace Bririvo.Site.Api.Abstractions;

/// <summary>
/// Identifies the calling client app; both fields are free-form strings.
/// </summary>
public class ClientRequestAppInfo
{
    /// <summary>
    /// Имя пакета приложения
    /// </summary>
    public string PackageName { get; set; }
    /// <summary>
    /// Версия приложения
    /// </summary>
    public string Version { get; set; }
}
