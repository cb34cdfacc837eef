/*
 * Declares the visitor calls: read the current visitor, update its form data, and check, send and
 * confirm codes for an email address or a phone number. Emails use System.Net.Mail.MailAddress,
 * phones use PhoneNumber, and every result comes wrapped in a MethodResult.
 */
using System.Net.Mail;
using Bririvo.Common;
using Bririvo.Services.Visitors.Abstractions;

namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions
{
    public interface IVisitors
    {
        Task<MethodResult<bool>> ConfirmEmail(MailAddress email, int code);
        Task<MethodResult<bool>> ConfirmPhone(PhoneNumber phone, int code);
        Task<MethodResult<Visitor>> GetVisitor();
        Task<MethodResult<bool>> IsActiveEmailCodeAvailableAsync(MailAddress email);
        Task<MethodResult<bool>> IsActivePhoneCodeAvailableAsync(PhoneNumber phone);
        Task<MethodResult<bool>> IsEmailConfirmed(MailAddress email, bool sendCode);
        Task<MethodResult<bool>> IsPhoneConfirmed(PhoneNumber phone, bool sendCode);
        Task<MethodResult<bool>> SendEmailCode(MailAddress email);
        /// <summary>
        /// gateway is optional and defaults to null; the email counterpart takes no such parameter.
        /// </summary>
        Task<MethodResult<bool>> SendPhoneCode(PhoneNumber phone, string? gateway = null);
        Task<MethodResult<bool>> UpdateVisitorFormData(VisitorFormData formData);
    }
}
