/*
 * Holds the signed-in user in memory and signs in through a data provider. It keeps the user id,
 * login, security stamp and last-viewed push date as strings in MAUI SecureStorage. Sign-in and
 * sign-out are coupled to push registration: a successful sign-in creates or updates the push
 * device, and sign-out proceeds only after that device is deactivated. State changes go out as
 * UserEventMessage and WarningMessage through the default WeakReferenceMessenger. App Stopped and
 * Resumed messages drive an inactivity timeout, and the storage helpers swallow platform
 * exceptions.
 */
using System.Net.Mail;

using CommunityToolkit.Mvvm.Messaging;

using Microsoft.Maui.Storage;

using Bririvo.Services.Users.Mobile.Abstractions;

using Bririvo.Common;
using Bririvo.Common.Mobile.Messages;
using Bririvo.Common.Mobile.Messages.Users;
using Bririvo.Services.Device.Mobile.Abstractions;
using Bririvo.Services.Users.Abstractions;

namespace Bririvo.Services.Users.Mobile
{
    public class UserService : IUserService
    {
        #region Constants
        /// <summary>
        /// These are the keys under which values live in SecureStorage. Renaming one leaves values
        /// saved under the old key unreachable.
        /// </summary>
        private const string SECURE_STORAGE_USER_ID_KEY = "Bririvo.Mobile.Services.Users.UserService.UserId";
        private const string SECURE_STORAGE_LOGIN_KEY = "Bririvo.Mobile.Services.Users.UserService.Login";
        private const string SECURE_STORAGE_SECURITY_STAMP_KEY = "Bririvo.Mobile.Services.Users.UserService.SecurityStamp";
        private const string SECURE_STORAGE_USER_LAST_VIEWED_PUSH_DATE_KEY = "Bririvo.Mobile.Services.Users.UserService.LastViewedPushDate";
        #endregion

        #region Declarations
        private readonly IUserServiceDataProvider _dataProvider;
        private readonly IDeviceService _deviceService;

        /// <summary>
        /// The current user exists only in memory. It is assigned only after a successful sign-in,
        /// so after a restart or a reset it stays null until the next one.
        /// </summary>
        private IUser? _user;
        /// <summary>
        /// Local time of the last Stopped event. It is not cleared on resume, so each later resume
        /// is measured from the most recent stop.
        /// </summary>
        private DateTime? _stopped;
        #endregion

        #region Constructor
        public UserService(
            IUserServiceDataProvider dataProvider,
            IDeviceService deviceService)
        {
            _dataProvider = dataProvider;
            _deviceService = deviceService;

            WeakReferenceMessenger.Default.Register<AppEventMessage>(this, async (_, m) =>
            {
                if (m.Value == AppEventMessageType.Resumed)
                {
                    // The check runs only when a stop was recorded and the claims yield an
                    // activity timeout. With a 15-minute timeout, resuming 20 minutes after the
                    // stop resets authorization, while 15 minutes or less keeps the user.
                    if (_stopped.HasValue && User?.Claims.GetActivityTimeout() is TimeSpan ac)
                    {
                        if (DateTime.Now.Subtract(_stopped.Value) > ac)
                            await ResetAuthorizationAsync();
                    }
                }
                else if (m.Value == AppEventMessageType.Stopped)
                {
                    _stopped = DateTime.Now;
                }
            });
        }
        #endregion

        #region IUserService members
        public IUser? User => _user;
        /// <summary>
        /// Reflects only the in-memory user, not whether an id or security stamp is saved in
        /// storage.
        /// </summary>
        public bool IsUserAuthenticated => _user != null;

        public async Task<MethodResult<UserSignInResult>> SignInWithNfcAsync(string nfcTag)
        {
            // NFC sign-in passes remember as false, so no security stamp is saved for it.
            return await GetSignInResultAsync(() => _dataProvider.SignInWithNfcAsync(nfcTag), false)
                .ConfigureAwait(false);
        }
        public async Task<MethodResult<UserSignInResult>> SignInWithPasswordAsync(string login, string password, bool remember = false, bool lockOnFailure = true)
        {
            // The login is written before the provider is called, so it stays saved whether or not
            // the sign-in succeeds.
            if (remember)
                await SaveLoginAsync(login);

            return await GetSignInResultAsync(() => _dataProvider.SignInWithPasswordAsync(login, password, remember), remember)
                .ConfigureAwait(false);
        }
        public async Task<MethodResult<UserSignInResult>> SignInWithPasswordAsync(MailAddress email, string password, bool remember = false, bool lockOnFailure = true)
        {
            // The email and phone overloads reduce to the login form, passing the address or the
            // raw number.
            return await SignInWithPasswordAsync(email.Address, password, remember, lockOnFailure)
                .ConfigureAwait(false);
        }
        public async Task<MethodResult<UserSignInResult>> SignInWithPasswordAsync(PhoneNumber phone, string password, bool remember = false, bool lockOnFailure = true)
        {
            return await SignInWithPasswordAsync(phone.Raw, password, remember, lockOnFailure)
                .ConfigureAwait(false);
        }
        public async Task<MethodResult<UserSignInResult>> SignInWithSecurityStampAsync(string login, string securityStamp, bool remember)
        {
            // Same order as the password path: the login is saved first, and the security stamp is
            // saved only after a success.
            if (remember)
                await SaveLoginAsync(login).ConfigureAwait(false);

            return await GetSignInResultAsync(() => _dataProvider.SignInWithSecurityStampAsync(login, securityStamp, remember), remember)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Shared success path for every sign-in method. It builds the User from the returned
        /// claims and persists the id. It stores the security stamp only when remember is set, then
        /// sends UserSignedIn before push registration starts. A failed push registration only
        /// raises a warning, and the sign-in still counts as successful. On failure nothing is
        /// stored and no message is sent.
        /// </summary>
        private async Task<MethodResult<UserSignInResult>> GetSignInResultAsync<T> (
            Func<Task<MethodResult<T>>> signIn, bool remember) where T: UserSignInResult
        {
            var result = await signIn().ConfigureAwait(false);

            if (result.Data.IsSuccess)
            {
                _user = new User(result.Data.Claims);

                // Saving an id that differs from the stored one also clears the last-viewed push
                // stamp, so the previous user's stamp is not compared against the new user's
                // messages.
                await SaveUserIdAsync(_user.Id).ConfigureAwait(false);

                // A null stamp from the claims removes any stamp already in storage.
                if (remember)
                    await SaveSecurityStampAsync(_user.SecurityStamp).ConfigureAwait(false);

                WeakReferenceMessenger.Default.Send(new UserEventMessage(UserEventMessageType.UserSignedIn));

                // креейтим или апдейтим девайс для того, чтобы он мог получать пуши
                var deviceServiceResult = await _deviceService.CreateOrUpdatePushDeviceAsync().ConfigureAwait(false);

                if (!deviceServiceResult.Data)
                {
                    // The fallback text is used only when the device service supplies no user
                    // message.
                    WeakReferenceMessenger.Default.Send(new WarningMessage(new WarningMessageData(
                        deviceServiceResult.UserErrorMessage ??
                        "При подключении push-уведомлений возникла ошибка. " +
                        "Пожалуйста, проверьте соединение с интернетом и попробуйте войти в учетную запись " +
                        "еще раз.")));
                }
            }

            // The typed result is rewrapped as the base UserSignInResult type that the public
            // methods return.
            return MethodResult<UserSignInResult>.FromMethodResult(result, result.Data);
        }

        /// <summary>
        /// Drops only the in-memory user; the saved id, login and stamp stay in storage. The
        /// message is sent only if a user was signed in, so repeated resets are silent.
        /// </summary>
        public Task ResetAuthorizationAsync()
        {
            if (User != null)
            {
                _user = null;

                WeakReferenceMessenger.Default.Send(new UserEventMessage(UserEventMessageType.UserResetAuthorization));
            }

            return Task.CompletedTask;
        }
        public async Task SignOutAsync(bool clearConfirmedEmails = false, bool clearConfirmedPhones = false)
        {
            // order matters - DeactivatePushDevice is tied to the user

            var deviceServicedeactivationResult = await _deviceService.DeactivatePushDeviceAsync().ConfigureAwait(false);

            if (deviceServicedeactivationResult.Data)
            {
                var result = await _dataProvider.SignOutAsync(
                    clearConfirmedEmails, clearConfirmedPhones)
                    .ConfigureAwait(false);

                // If the provider reports failure, nothing is cleared and no message is sent,
                // although the push device has already been deactivated.
                if (result.Data)
                {
                    _user = null;

                    // Clearing the id also removes the last-viewed push stamp, while the saved
                    // login is kept.
                    await SaveUserIdAsync(null).ConfigureAwait(false);
                    await SaveSecurityStampAsync(null).ConfigureAwait(false);

                    // Listeners are told that no unviewed pushes exist before UserSignedOut is
                    // sent.
                    await NotifyUnviewedPushAsync(false).ConfigureAwait(false);

                    WeakReferenceMessenger.Default.Send(new UserEventMessage(UserEventMessageType.UserSignedOut));
                }
            }
            else
            {
                // A deactivation failure leaves the user signed in, both in memory and in storage,
                // and only this warning is sent.
                WeakReferenceMessenger.Default.Send(new WarningMessage(new WarningMessageData(
                        deviceServicedeactivationResult.UserErrorMessage ??
                        "При отключении push-уведомлений возникла ошибка. " +
                        "Пожалуйста, проверьте соединение с интернетом и попробуйте выйти из учетной записи " +
                        "еще раз.")));
            }
        }
        public async Task<MethodResult<bool>> ChangePasswordAsync(string login, string newPassword, bool confirmLogin)
        {
            var result = await _dataProvider.ChangePasswordAsync(login, newPassword)
                .ConfigureAwait(false);

            // A null provider result is replaced by one carrying only a generic user error
            // message, so callers never receive null.
            result ??= new MethodResult<bool>
            {
                UserErrorMessage = "При смене пароля возникла неизвестная ошибка. Пожалуйста, проверьте подключение к интернету и попробуйте ещё раз."
            };

            return result;
        }
        public async Task<MethodResult<bool>> ChangePasswordAsync(MailAddress email, string newPassword, bool confirmEmail)
        {
            // These overloads forward the address or the raw number as the login.
            return await ChangePasswordAsync(email.Address, newPassword, confirmEmail)
                .ConfigureAwait(false);
        }
        public async Task<MethodResult<bool>> ChangePasswordAsync(PhoneNumber phone, string newPassword, bool confirmPhone)
        {
            return await ChangePasswordAsync(phone.Raw, newPassword, confirmPhone)
                .ConfigureAwait(false);
        }
        public async Task<bool> GetUnviewedPushExistsAsync(string pushAppName)
        {
            // Uses the id saved in storage rather than the in-memory user, so this still works
            // after an authorization reset.
            var userId = await GetSavedUserIdAsync().ConfigureAwait(false);
            if (userId == null)
                return false;

            var latestMessageDateResult = await _dataProvider.GetLatestPushMessageDate(
                pushAppName, userId)
                .ConfigureAwait(false);

            var lastMessageDate = latestMessageDateResult?.Data;
            if (lastMessageDate == null)
                return false;

            var viewedMessageStamp = await GetSavedLastViewedPushStampAsync().ConfigureAwait(false);

            // Both sides are compared as "G" strings, which drop fractions of a second. A missing
            // stored stamp never equals the date string, so in that case unviewed messages are
            // reported.
            return viewedMessageStamp != lastMessageDate.Value.ToString("G");
        }
        public async Task SetLastViewedPushDateAsync(DateTime messageDate, bool sendNotification)
        {
            // Without a saved user id, the date is not stored and no notification is sent.
            var userId = await GetSavedUserIdAsync().ConfigureAwait(false);
            if (userId == null)
                return;

            await SaveLastViewedPushStampAsync(messageDate.ToString("G"))
                .ConfigureAwait(false);

            // The notification reports that no unviewed pushes exist, without asking the data
            // provider for newer messages.
            if (sendNotification)
                await NotifyUnviewedPushAsync(false).ConfigureAwait(false);
        }
        public async Task CheckUnviewedPushAndNotifyAsync(string pushAppName)
        {
            var unviewedMessagesExist = await GetUnviewedPushExistsAsync(pushAppName)
                .ConfigureAwait(false);

            await NotifyUnviewedPushAsync(unviewedMessagesExist)
                .ConfigureAwait(false);
        }
        /// <summary>
        /// Sends synchronously and returns a completed task; exists selects between the two message
        /// types.
        /// </summary>
        public Task NotifyUnviewedPushAsync(bool exists)
        {
            WeakReferenceMessenger.Default.Send(new UserEventMessage(exists ?
                UserEventMessageType.UnviewedPushExists : UserEventMessageType.UnviewedPushNotExists));
            
            return Task.CompletedTask;
        }
        #endregion

        #region Non IUserService functions
        public async Task SaveUserIdAsync(string? userId)
        {
            if (userId != null)
            {
                // Writing only on change keeps the last-viewed push stamp when the same user signs
                // in again, while a different id discards it.
                if (await GetFromSecureStorageAsync(SECURE_STORAGE_USER_ID_KEY).ConfigureAwait(false) != userId)
                {
                    await SaveToSecureStorageAsync(SECURE_STORAGE_USER_ID_KEY, userId).ConfigureAwait(false);

                    RemoveFromSecureStorage(SECURE_STORAGE_USER_LAST_VIEWED_PUSH_DATE_KEY);
                }
            }
            else
            {
                // A null id removes both the id and the last-viewed push stamp.
                RemoveFromSecureStorage(SECURE_STORAGE_USER_ID_KEY);
                RemoveFromSecureStorage(SECURE_STORAGE_USER_LAST_VIEWED_PUSH_DATE_KEY);
            }
        }
        public async Task SaveLoginAsync(string? login)
        {
            if (login != null)
            {
                await SaveToSecureStorageAsync(SECURE_STORAGE_LOGIN_KEY, login).ConfigureAwait(false);
            }
            else
            {
                // Forgetting the login also removes the saved security stamp.
                RemoveFromSecureStorage(SECURE_STORAGE_LOGIN_KEY);

                await SaveSecurityStampAsync(null);
            }
        }
        public async Task SaveSecurityStampAsync(string? securityStamp)
        {
            // As in the other Save methods, null removes the entry instead of storing it.
            if (securityStamp != null)
            {
                await SaveToSecureStorageAsync(SECURE_STORAGE_SECURITY_STAMP_KEY, securityStamp).ConfigureAwait(false);
            }
            else
            {
                RemoveFromSecureStorage(SECURE_STORAGE_SECURITY_STAMP_KEY);
            }
        }
        public async Task SaveLastViewedPushStampAsync(string? dateStamp)
        {
            if (dateStamp != null)
            {
                await SaveToSecureStorageAsync(SECURE_STORAGE_USER_LAST_VIEWED_PUSH_DATE_KEY, dateStamp).ConfigureAwait(false);
            }
            else
            {
                RemoveFromSecureStorage(SECURE_STORAGE_USER_LAST_VIEWED_PUSH_DATE_KEY);
            }
        }
        #endregion

        #region Secure storage functions
        /// <summary>
        /// These getters return null both when nothing is saved and when the platform read throws.
        /// </summary>
        public async Task<string?> GetSavedUserIdAsync()
        {
            return await GetFromSecureStorageAsync(SECURE_STORAGE_USER_ID_KEY).ConfigureAwait(false);
        }
        public async Task<string?> GetSavedLoginAsync()
        {
            return await GetFromSecureStorageAsync(SECURE_STORAGE_LOGIN_KEY).ConfigureAwait(false);
        }
        public async Task<string?> GetSavedSecurityStampAsync()
        {
            return await GetFromSecureStorageAsync(SECURE_STORAGE_SECURITY_STAMP_KEY).ConfigureAwait(false);
        }
        public async Task<string?> GetSavedLastViewedPushStampAsync()
        {
            return await GetFromSecureStorageAsync(SECURE_STORAGE_USER_LAST_VIEWED_PUSH_DATE_KEY).ConfigureAwait(false);
        }

        private static async Task<string?> GetFromSecureStorageAsync(string key)
        {
            string? value = null;

            try
            {
                value = await SecureStorage.Default.GetAsync(key).ConfigureAwait(false);
            }
            catch // exception may occur once, but i don't care, because there's a fallback value
            {
                // BUG: on Android because (May 2024) of a deep architectural problem when loading class which cannot be loaded
                // https://github.com/dotnet/maui/issues/17152
                // it will throw an exception, but the value is stored
            }

            return value;
        }
        private static async Task SaveToSecureStorageAsync(string key, string value)
        {
            try
            {
                await SecureStorage.Default.SetAsync(key, value).ConfigureAwait(false);
            }
            catch
            {
                // After a failed write, the key is removed and the write is retried once. If the
                // retry also throws, the caller is not told.
                RemoveFromSecureStorage(key);

                try
                {
                    // repeat, i don't care if it fails twice
                    await SecureStorage.Default.SetAsync(key, value).ConfigureAwait(false);
                }
                catch
                {
                    // BUG: on Android because (May 2024) of a deep architectural problem when loading class which cannot be loaded
                    // https://github.com/dotnet/maui/issues/17152
                    // it will throw an exception, but the value is stored
                }
            }
        }
        private static void RemoveFromSecureStorage(string key)
        {
            try
            {
                // Removal errors are swallowed, so callers continue without knowing whether the
                // entry was removed.
                SecureStorage.Default.Remove(key);
            }
            catch
            {

            }
        }
        #endregion
    }
}
