/*
 * Declares the sign-in and account calls: password sign-in, sign-in with a user name and security
 * stamp, exchanging a token parameter and value for mobile credentials or a desktop user,
 * sign-out, and password change.
 */
using Bririvo.Common;
using static Bririvo.Site.Api.Abstractions.Data.Users;

namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions
{
    public interface IUsers
    {
        Task<MethodResult<SignInWithPassword.Result>> SignIn(string login, string password, bool remember);
        Task<MethodResult<SignInWithSecurityStamp.Result>> SignInWithSecurityStamp(string userName, string securityStamp, bool remember);
        Task<MethodResult<GetSignInMobileCredentials.Result>> GetSignInMobileCredentials(string tokenParam, string tokenValue);
        Task<MethodResult<bool>> SetSignInDesktopUser(string tokenParam, string tokenValue);
        /// <summary>
        /// The two flags are independent, so confirmed emails and confirmed phones can be cleared
        /// separately on sign-out.
        /// </summary>
        Task<MethodResult<bool>> SignOut(bool clearConfirmedEmails, bool clearConfirmedPhones);
        Task<MethodResult<bool>> ChangePassword(string login, string newPassword);
    }
}
