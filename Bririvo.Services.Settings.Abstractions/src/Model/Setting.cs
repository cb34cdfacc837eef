/*
 * Holds one stored setting: its id, target, value text, type name and an optional cache duration
 * kept as raw ticks, which CacheDuration converts to and from a TimeSpan with null kept as null.
 */
namespace Bririvo.Services.Settings.Abstractions.Model;

public class Setting
{
    public Guid Id { get; set; }
    public string Target { get; set; }
    public string Value { get; set; }

    public string Type { get; set; }

    public long? CacheDurationTicks { get; set; }
    public TimeSpan? CacheDuration
    {
        get => CacheDurationTicks.HasValue? TimeSpan.FromTicks(CacheDurationTicks.Value) : null;
        set => CacheDurationTicks = value?.Ticks;
    }
}
