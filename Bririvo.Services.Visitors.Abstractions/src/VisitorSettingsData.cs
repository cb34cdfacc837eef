/*
 * Stores the visitor's theme, Light or Dark, under JSON key "t"; null means no theme chosen.
 */
using Newtonsoft.Json;

namespace Bririvo.Services.Visitors.Abstractions
{
    public enum VisitorThemeName
    {
        Light,
        Dark
    }
    public class VisitorSettingsData
    {
        [JsonProperty(PropertyName = "t")]
        public VisitorThemeName? Theme { get; set; } = null;
    }
}
