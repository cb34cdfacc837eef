/*
 * Server calls for the visitor: loading the profile and saving form data. An email or phone is
 * confirmed by sending a numeric code and then checking it. Queries tell whether an address is
 * already confirmed or has an active code.
 */
using System.Net.Mail;
using Bririvo.Common;
using Bririvo.Services.Visitors.Abstractions;

namespace Bririvo.Services.Visitors.Mobile.Abstractions;

/// <summary>
/// The server side of the visitor service.
/// </summary>
public interface IVisitorServiceDataProvider
{
    Task<Visitor> GetVisitorAsync();
    Task<bool> GetIsEmailConfirmed(MailAddress email);
    Task<bool> GetIsPhoneConfirmed(PhoneNumber phone);
    Task<bool> UpdateVisitorFormData(VisitorFormData formData);
    Task SendEmailCode(MailAddress email);
    Task SendPhoneCode(PhoneNumber phone, string? gateway = null);
    Task<bool> ConfirmEmail(MailAddress email, int code);
    Task<bool> ConfirmPhone(PhoneNumber phone, int code);
    Task<bool> GetIsActiveEmailCodeAvailableAsync(MailAddress email);
    Task<bool> GetIsActivePhoneCodeAvailableAsync(PhoneNumber phone);
}
