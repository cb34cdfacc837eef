/*
 * Stores accessibility preferences under short JSON keys, with the string options null until set.
 * Changing a key makes previously stored values load as these defaults.
 */
using Newtonsoft.Json;

namespace Bririvo.Services.Visitors.Abstractions
{
    public class VisitorAccessibilityData
    {
        [JsonProperty(PropertyName = "e")]
        public bool IsEnabled { get; set; } = false;
        [JsonProperty(PropertyName = "fs")]
        public string? FontSize { get; set; } = null;
        [JsonProperty(PropertyName = "ff")]
        public string? FontFamily { get; set; } = null;
        [JsonProperty(PropertyName = "c")]
        public string? ColorScheme { get; set; } = null;
        [JsonProperty(PropertyName = "i")]
        public string? ImageMode { get; set; } = null;
    }
}
