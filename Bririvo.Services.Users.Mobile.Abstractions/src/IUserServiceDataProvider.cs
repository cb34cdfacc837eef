/*
 * Server calls behind the user service: sign-in by NFC tag, password or security stamp, sign-out,
 * password change, and the latest push date for an app and a user, which may be null. This side
 * takes no lockOnFailure or confirmLogin.
 */
using Bririvo.Common;
using Bririvo.Services.Users.Abstractions;

namespace Bririvo.Services.Users.Mobile.Abstractions;

/// <summary>
/// The server side of the user service.
/// </summary>
public interface IUserServiceDataProvider
{
    Task<MethodResult<UserSignInResult>> SignInWithNfcAsync(string nfcTag);
    Task<MethodResult<UserSignInResult>> SignInWithPasswordAsync(string login, string password, bool remember);
    Task<MethodResult<UserSignInResult>> SignInWithSecurityStampAsync(string login, string securityStamp, bool remember);
    Task<MethodResult<bool>> SignOutAsync(bool clearConfirmedEmails, bool clearConfirmedPhones);
    Task<MethodResult<bool>> ChangePasswordAsync(string login, string newPassword);
    Task<MethodResult<DateTime?>> GetLatestPushMessageDate(string appName, string userId);
}
