namespace Bririvo.Services.Users.Mobile.Abstractions;

/// <summary>
/// String preferences of the current user.
/// </summary>
public interface IUserPreferencesService
{
    T? GetPreference<T>(string name, T? defaultValue);
    Task<T?> GetPreferenceAsync<T>(string name, T? defaultValue);
    Task SavePreferenceAsync(string name, string? value);
    Task DeletePreferenceAsync(string name);
    void ClearPreferencesForAllUsers();
}
