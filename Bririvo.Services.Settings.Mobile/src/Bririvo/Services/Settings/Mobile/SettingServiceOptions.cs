/*
 * Adds the SQLite cache database file path to the shared setting options.
 */
using Bririvo.Services.Settings.Abstractions;

namespace Bririvo.Services.Settings.Mobile
{
    public class SettingServiceOptions : SettingServiceOptionsBase
    {
        public string? SettingsDatabasePath { get; set; }
    }
}
