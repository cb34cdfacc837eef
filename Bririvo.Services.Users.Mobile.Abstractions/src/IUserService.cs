/*
 * The signed-in user. Covers sign-in by password or by a saved security stamp, sign-out with
 * optional clearing of confirmed emails and phones, password change, and reading the saved login
 * and stamp. The push methods record the last viewed push date, check by app name whether unviewed
 * pushes exist, and notify of the result.
 */
using Bririvo.Common;
using Bririvo.Services.Users.Abstractions;

namespace Bririvo.Services.Users.Mobile.Abstractions;

/// <summary>
/// The signed-in user, sign-in and sign-out, password change and the unviewed push mark.
/// </summary>
public interface IUserService
{
    /// <summary>
    /// May be null when no user is signed in.
    /// </summary>
    IUser? User { get; }
    bool IsUserAuthenticated { get; }

    Task<MethodResult<UserSignInResult>> SignInWithPasswordAsync(string login, string password, bool remember = false, bool lockOnFailure = true);
    Task<MethodResult<UserSignInResult>> SignInWithSecurityStampAsync(string login, string securityStamp, bool remember);
    Task SignOutAsync(bool clearConfirmedEmails = false, bool clearConfirmedPhones = false);
    Task<MethodResult<bool>> ChangePasswordAsync(string login, string newPassword, bool confirmLogin);
    Task<bool> GetUnviewedPushExistsAsync(string pushAppName);
    Task SetLastViewedPushDateAsync(DateTime messageDate, bool sendNotification);
    Task CheckUnviewedPushAndNotifyAsync(string pushAppName);
    Task NotifyUnviewedPushAsync(bool exists);
    Task<string?> GetSavedLoginAsync();
    Task<string?> GetSavedSecurityStampAsync();
}
