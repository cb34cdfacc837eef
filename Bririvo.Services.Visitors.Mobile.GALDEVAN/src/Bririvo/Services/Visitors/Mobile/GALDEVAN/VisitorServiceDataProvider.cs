/*
 * Maps the visitor operations of an injected IDataService onto the IVisitorServiceDataProvider
 * contract. Each method makes one awaited call on _dataService.Visitors and unwraps the Data of
 * the response. Boolean queries and actions return false when the response or its Data is null.
 * GetVisitorAsync returns null in that case. The two send methods discard the response.
 */
using System.Net.Mail;
using Bririvo.Common;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Visitors.Abstractions;
using Bririvo.Services.Visitors.Mobile.Abstractions;

namespace Bririvo.Services.Visitors.Mobile.GALDEVAN;

public class VisitorServiceDataProvider : IVisitorServiceDataProvider
{
    private readonly IDataService _dataService;


    public VisitorServiceDataProvider(IDataService dataService)
    {
        _dataService = dataService;
    }


    public async Task<Visitor> GetVisitorAsync()
    {
        // Both a null response and a null Data yield null, so callers must handle a missing
        // visitor.
        return (await _dataService.Visitors.GetVisitor().ConfigureAwait(false))?.Data;
    }


    public async Task<bool> GetIsEmailConfirmed(MailAddress email)
    {
        // sendCode false only asks for the confirmation state; no code is sent to the address.
        return (await _dataService.Visitors.IsEmailConfirmed(email, sendCode: false).ConfigureAwait(false))?.Data ?? false;
    }


    public async Task<bool> GetIsPhoneConfirmed(PhoneNumber phone)
    {
        return (await _dataService.Visitors.IsPhoneConfirmed(phone, sendCode: false).ConfigureAwait(false))?.Data ?? false;
    }


    public async Task<bool> UpdateVisitorFormData(VisitorFormData formData)
    {
        // False covers both a rejected update and a missing response, so callers cannot tell them
        // apart.
        return (await _dataService.Visitors.UpdateVisitorFormData(formData).ConfigureAwait(false))?.Data ?? false;
    }


    public async Task SendEmailCode(MailAddress email)
    {
        // The returned response is dropped, so a failed send is not reported to the caller.
        _ = await _dataService.Visitors.SendEmailCode(email);
    }


    public async Task SendPhoneCode(PhoneNumber phone, string? gateway = null)
    {
        // A null gateway is forwarded unchanged to the data service.
        _ = await _dataService.Visitors.SendPhoneCode(phone, gateway);
    }


    public async Task<bool> ConfirmEmail(MailAddress email, int code)
    {
        return (await _dataService.Visitors.ConfirmEmail(email, code).ConfigureAwait(false))?.Data ?? false;
    }


    public async Task<bool> ConfirmPhone(PhoneNumber phone, int code)
    {
        return (await _dataService.Visitors.ConfirmPhone(phone, code).ConfigureAwait(false))?.Data ?? false;
    }


    public async Task<bool> GetIsActiveEmailCodeAvailableAsync(MailAddress email)
    {
        // Returns false when no response arrives, the same as when no active code exists.
        return (await _dataService.Visitors.IsActiveEmailCodeAvailableAsync(email).ConfigureAwait(false))?.Data ?? false;
    }


    public async Task<bool> GetIsActivePhoneCodeAvailableAsync(PhoneNumber phone)
    {
        return (await _dataService.Visitors.IsActivePhoneCodeAvailableAsync(phone).ConfigureAwait(false))?.Data ?? false;
    }
}
