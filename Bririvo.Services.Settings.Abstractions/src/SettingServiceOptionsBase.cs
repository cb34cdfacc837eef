/*
 * Base options naming a settings target and the setting ids to preload at startup.
 */
namespace Bririvo.Services.Settings.Abstractions;

public abstract class SettingServiceOptionsBase
{
    public string Target { get; set; }
    public bool PreloadSettingsOnStartup { get; set; }
    public List<Guid> PreloadSettings { get; set; }
}
