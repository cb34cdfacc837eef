namespace Bririvo.Services.Users.Mobile.Abstractions;

/// <summary>
/// Dates of the current user's behaviours, by key.
/// </summary>
public interface IUserBehaviorService
{
    bool ContainsBehavior(string key);
    Task<DateTime?> GetBehaviorDateAsync(string key);
    Task SetBehaviorDateAsync(string key, DateTime date);
}
