/*
 * Declares the asynchronous operations a visitor service offers: sending phone or email codes
 * (phone with an optional gateway), confirming them with an integer code, and checking whether an
 * active code is available.
 */
using System.Net.Mail;
using Bririvo.Common;

namespace Bririvo.Services.Visitors.Abstractions
{
    public interface IVisitorServiceBase
    {
        public Task SendPhoneCodeAsync(PhoneNumber phone, string? gateway = null);
        public Task SendEmailCodeAsync(MailAddress email);
        public Task<MethodResult<bool>> ConfirmPhoneAsync(PhoneNumber phone, int code);
        public Task<MethodResult<bool>> ConfirmEmailAsync(MailAddress email, int code);
        public Task<bool> GetIsActivePhoneCodeAvailableAsync(PhoneNumber phone);
        public Task<bool> GetIsActiveEmailCodeAvailableAsync(MailAddress email);
    }
}
