/*
 * Options for the preference database path and an optional delegate that turns preference names
 * into storage keys.
 */
namespace Bririvo.Services.Users.Mobile
{
    public class UserPreferencesServiceOptions
    {
        public delegate string GetPreferenceKeyDelegate(string preferenceName);

        public string? PreferenceDatabasePath { get; set; }
        public GetPreferenceKeyDelegate? GetPreferenceKey { get; set; }
    }
}
