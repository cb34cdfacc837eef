using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Bririvo.Services.Visitors;
using Bririvo.Services.Visitors.Abstractions;
using Bririvo.Services.Visitors.Mobile;
using Bririvo.Services.Visitors.Mobile.Abstractions;
using Bririvo.Services.Users.Mobile.Abstractions;
using Bririvo.Common;
using Bririvo.Common.Mobile.Messages.Users;
using Bririvo.Common.Services;
using CommunityToolkit.Mvvm.Messaging;
using System.Net.Mail;
using Bririvo.Services.Users.Abstractions;
using Newtonsoft.Json;

namespace Bririvo.Services.Visitors.Mobile
{
    /// <summary>
    /// Caches one visitor profile per app, keeps the hash of the last loaded or saved state so
    /// saves can be skipped, and clears the cache on sign-out or account deletion.
    /// </summary>
    public class VisitorService : IVisitorService
    {
        private readonly IVisitorServiceDataProvider _dataProvider;
        private readonly IUserService _userService;
        private Visitor _visitor = null;
        private int _lastVisitorHash = 0;

        private SemaphoreSlim _getVisitorSemaphore = new SemaphoreSlim(1, 1);
        private SemaphoreSlim _updateVisitorSemaphore = new SemaphoreSlim(1, 1);

        public VisitorService(
            IVisitorServiceDataProvider dataProvider,
            IUserService userService)
        {
            _dataProvider = dataProvider;
            _userService = userService;
            WeakReferenceMessenger.Default.Register<UserEventMessage>(this, (r, m) =>
            {
                if (m.Value == UserEventMessageType.UserSignedOut || m.Value == UserEventMessageType.UserResetAuthorization)
                {
                    // Dropping the cache makes the next GetVisitorAsync reload for whoever signs
                    // in next.
                    _visitor = null;
                }
            });
        }

        public async Task<Visitor?> GetVisitorAsync()
        {
            await _getVisitorSemaphore.WaitAsync();
            try
            {
                // Only the first caller loads; others wait on the semaphore and then get the
                // cached profile.
                if (_visitor == null)
                    await UpdateVisitorAsync().ConfigureAwait(false);
            }
            finally
            {
                _getVisitorSemaphore.Release();
            }
            return _visitor;
        }

        public async Task UpdateVisitorAsync()
        {
            await _updateVisitorSemaphore.WaitAsync();
            try
            {
                var newVisitor = await _dataProvider.GetVisitorAsync().ConfigureAwait(false);
                // A null result keeps the previous profile and hash instead of clearing them.
                if (newVisitor != null)
                {
                    _visitor = newVisitor;
                    // The baseline hash is taken before the checkers are attached, so only the
                    // loaded data counts as unchanged.
                    _lastVisitorHash = GetVisitorHash(_visitor);
                    _visitor.UserPhoneConfirmedChecker = async (phone) =>
                    {
                        var user = GetUser();
                        if (user != null)
                        {
                            // A phone already confirmed on the signed-in account counts as
                            // verified without a server call.
                            if (user.ConfirmedPhone?.Raw == phone.Raw)
                                return true;
                        }
                        return await _dataProvider.GetIsPhoneConfirmed(phone).ConfigureAwait(false);
                    };
                    _visitor.UserEmailConfirmedChecker = async (email) =>
                    {
                        var user = GetUser();
                        if (user != null)
                        {
                            // E-mail comparison ignores case; any other address falls through to
                            // the server check.
                            if (user.ConfirmedEmail?.Address.ToUpper() == email.Address.ToUpper())
                                return true;
                        }
                        return await _dataProvider.GetIsEmailConfirmed(email).ConfigureAwait(false);
                    };
                }
            }
            finally
            {
                _updateVisitorSemaphore.Release();
            }
        }

        public async Task SaveVisitorAsync()
        {
            if (_visitor == null) return;
            var newHash = GetVisitorHash(_visitor);
            // The hash covers the whole serialized visitor, so any field change triggers a save.
            if (newHash == _lastVisitorHash) return; // not changed
            await _dataProvider.UpdateVisitorFormData(_visitor).ConfigureAwait(false);
            // The hash is updated only after the provider call returns, so a failed save is
            // retried next time.
            _lastVisitorHash = newHash;
        }

        public async Task SendPhoneCodeAsync(PhoneNumber phone, string? gateway = null)
        {
            await _dataProvider.SendPhoneCode(phone, gateway);
        }
        public async Task SendEmailCodeAsync(MailAddress email) => 
            await _dataProvider.SendEmailCode(email);

        public async Task<MethodResult<bool>> ConfirmPhoneAsync(PhoneNumber phone, int code)
        {
            var result = await _dataProvider.ConfirmPhone(phone, code).ConfigureAwait(false);
            // Reloading after a successful confirmation picks up the newly verified contact and
            // resets the saved hash.
            if (result)
                await UpdateVisitorAsync().ConfigureAwait(false);
            return new MethodResult<bool>() { Data = result };
        }

        public async Task<MethodResult<bool>> ConfirmEmailAsync(MailAddress email, int code)
        {
            var result = await _dataProvider.ConfirmEmail(email, code).ConfigureAwait(false);
            if (result)
                await UpdateVisitorAsync().ConfigureAwait(false);
            return new MethodResult<bool>() { Data = result };
        }

        public async Task<bool> GetIsActivePhoneCodeAvailableAsync(PhoneNumber phone) => 
            await _dataProvider.GetIsActivePhoneCodeAvailableAsync(phone).ConfigureAwait(false);

        public async Task<bool> GetIsActiveEmailCodeAvailableAsync(MailAddress email) => 
            await _dataProvider.GetIsActiveEmailCodeAvailableAsync(email).ConfigureAwait(false);


        private IUser? GetUser()
        {
            if (!_userService.IsUserAuthenticated)
                return null;
            return _userService.User;
        }

        private int GetVisitorHash(Visitor visitor)
        {
            // String hash codes are randomized per process in .NET, so this value is only
            // comparable within one run.
            return JsonConvert.SerializeObject(visitor).GetHashCode();
        }
    }
}
